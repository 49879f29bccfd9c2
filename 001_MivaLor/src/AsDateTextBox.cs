using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace MivaLor
{
	/// <summary>
	/// Riepilogo per AsDateTextBox
	/// </summary>
	public class AsDateTextBox : System.Windows.Forms.TextBox
	{
		/// <summary>
		/// The default format shows the day name, day, month name and year, for example a full
		/// weekday and month written out.
		/// </summary>
		private string strFormato="dddd  d MMMM yyyy"; 

		public AsDateTextBox()
		{
		}
		
		[Description("Formato del testo"),Category("DorteVel")]
		public string Formato
		{
			set 
			{
				strFormato=value;
			}
			get 
			{
				return strFormato;
			}
		}

		public override string Text
		{
			set
			{
				// Any value set through Text is reformatted when it parses as a date; otherwise it
				// is kept as given.
				base.Text = this.FormattaTesto(value);
			}
			get
			{
				return base.Text;
			}
		}

		private string FormattaTesto(string TestoOriginale)
		{
			try
			{
				DateTime data=DateTime.Parse(TestoOriginale);
				// strFormato is placed inside a composite format item, so a format holding '}' or
				// '{' makes Format throw and the text stays unformatted.
				TestoOriginale=String.Format("{0:"+strFormato+"}",data);
			}
			catch{/*Si verifica quando si forza l'impostazione del valore tramite this.Text = valore, dove non sono valori validi*/}
			
			return TestoOriginale;
		}	
	}
}
