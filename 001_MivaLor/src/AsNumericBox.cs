#region Using directives

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Threading;

#endregion

namespace MivaLor
{
	/// <summary>
	/// Summary description for AsNumericBox.
	/// </summary>
	public class AsNumericBox : TextBox
	{
		#region Variabili e parametri di classe
		
		// Venvita utilizzata per calcolare il numero di decimali ammessi per la funzione (N)
		// Istanza predefinita che contiene le impostazioni di formato
		private static NumberFormatInfo nfi= Thread.CurrentThread.CurrentUICulture.NumberFormat;
		
		// Prepara un array di stringe contenenti tutti i caratteri accettabili per una
		// stringa di tipo double ma non necessariamente convertibili in double
		private static string [] firstChars= 
			new string[]{nfi.NumberDecimalSeparator, nfi.NegativeSign, string.Empty};

		// Variabili risorse per la funzione (N)
		private string TestoNumericoValido="0";
		private double TestoLimitiValidi;
		private string strFormato="";
		private double valoreMinimo;
		private double valoreMassimo;
		private bool utilizzaLimiti=false;
		private System.ComponentModel.Container components = null;
		
		#endregion

		#region Proprietà di classe

		/// <summary>
		/// Formato da utilizzare nella formattazione del campo (per le specifiche visionare la MSDN)
		/// </summary>
		[Category("DorteVel"),Description("Formato del testo")]
		public string Formato
		{
			set {strFormato=value;}
			get {return strFormato;}
		}
		
		[Description("Valore numerico"),Category("DorteVel")]
		public double Valore
		{
			set{this.Text=value.ToString(nfi);}
			get{
				
				double Valore=0;
				try
				{
					Valore=Double.Parse(this.Text, NumberStyles.Any, nfi);
				}
				catch
				{
					// Restituisco il default
				}
				
				return Valore;}
		}
		
		[Category("DorteVel"),Description("Valore numerico minimo accettato dal controllo (Valido solo se la proprietà UtilizzaLimiti=true)")]
		public double ValoreMinimo
		{
			set
			{
				valoreMinimo = value; 
				// Il valore minimo diventa il valore di ripristino dei limiti
				this.TestoLimitiValidi = this.ValoreMinimo;
			}
			get{return valoreMinimo;}
		}
		
		[Category("DorteVel"),Description("Valore numerico massimo accettato dal controllo (Valido solo se la proprietà UtilizzaLimiti=true)")]
		public double ValoreMassimo
		{
			set{valoreMassimo = value;}
			get{return valoreMassimo;}
		}

		[Category("DorteVel"),Description("Permette di abilitare o meno l'utilizzo dei limiti minimo e massimo di accetabilità")]
		public bool UtilizzaLimiti
		{
			set{utilizzaLimiti = value;}
			get{return utilizzaLimiti;}
		}

		#endregion

		#region Proprietà ereditate

		[DefaultValue(HorizontalAlignment.Right)]
		public new HorizontalAlignment TextAlign
		{
			get
			{
				return base.TextAlign;
			}
			set
			{
				base.TextAlign=value;
			}
		}

		/// <summary>
		/// Imposta e recupera il testo associato al controllo
		/// </summary>
		public override string Text
		{
			set
			{
				base.Text = FormattaTesto(value);
			}
			get
			{
				return base.Text;
			}
		}
		
		#endregion

		#region Inizializzazione e distruzione
		public AsNumericBox()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Funzioni ereditate
		/// <summary>
		/// Esegue il calcolo di validità dell'oggetto quando ne viene richiesta la validazione
		/// </summary>
		/// <param name="e"></param>
		protected override void OnValidating(CancelEventArgs e)
		{
			// Setting Text to itself runs FormattaTesto, so limits and format apply when the
			// control is validated.
			this.Text = base.Text;
			base.OnValidating (e);
		}
		
		protected override void OnTextChanged(System.EventArgs e)
		{
		    try
			{
				double d;
			    // Parses with the UI culture's number format; the last text that parsed, or was
			    // one of the partial entries, is kept to restore when input breaks the number.
			    if(double.TryParse(base.Text, NumberStyles.Any, nfi, out d)) {
			    	// Memorizza il valore come il più recente valore numerico corretto
			    	this.TestoNumericoValido = base.Text;
			    } else if (Array.IndexOf (firstChars, base.Text) == -1) {
			    	// The user has introduced a character that modified the
			    	// composition of the number, do not accept
			    	int selectionStart = this.SelectionStart - 1;
			    	// Setting base.Text raises OnTextChanged again; the restored text parses, so
			    	// this nesting stops after one level.
			    	base.Text = TestoNumericoValido;
			    	// Doesn't change if start is at the first position
			    	if (selectionStart>0) this.SelectionStart=selectionStart;
			    } else {
			    	// Memorizza il valore come il più recente valore numerico corretto
			    	this.TestoNumericoValido = base.Text;
			    }
			    base.OnTextChanged (e);
			}
			catch(Exception except)
			{
				MessageBox.Show (except.Message,"Errore",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		
		#endregion

		#region Funzioni implementate
		
		/// <summary>
		/// Formatta il testo relativo alla proprietà Text del controllo
		/// </summary>
		/// <param name="TestoOriginale"></param>
		/// <returns></returns>
		private string FormattaTesto(string TestoOriginale)
		{
			try
			{
				nfi= Thread.CurrentThread.CurrentUICulture.NumberFormat;
				double valoreDouble;
				// Verifica che sia un numero valido
				// In questa maniera posso tranquilamente parsare il numero di seguito
				if(Double.TryParse(TestoOriginale, NumberStyles.Any, nfi, out valoreDouble))
				{
					// The value is parsed, and then formatted, with nfi, the format the text is
					// checked and typed with.
				
					// Testa i valori massimi e minimi se il controllo utilizza i limiti
					if(utilizzaLimiti)
					{
						// A value out of range becomes the last accepted value. Starting from
						// minimum 0, entering 150 with maximum 100 after 40 was accepted gives 40.
						if(valoreDouble < this.ValoreMinimo) {
							// Ripristina il valore minimo
							valoreDouble = this.TestoLimitiValidi;
						}
						
						if(this.valoreMassimo < valoreDouble) {
							// Ripristina il valore massimo 
							valoreDouble = this.TestoLimitiValidi;
						}
					}

					// Memorizza in ogni caso l'ultimo valore corretto
					this.TestoLimitiValidi=valoreDouble;

					// Applica il formato suisuggerito		
					TestoOriginale = string.Format(nfi, "{0:"+strFormato+"}",valoreDouble);
				}
			}
			catch (Exception except)
			{
				MessageBox.Show (except.Message);
			}
			
			// Restituisce il testo formattato
			return TestoOriginale;
		}
		
		#endregion

		#region  Codice generato da Progettazione componenti 
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TextAlign=System.Windows.Forms.HorizontalAlignment.Right;
		}
		#endregion
	}
}
