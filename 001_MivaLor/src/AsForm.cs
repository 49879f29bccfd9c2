using System.Windows.Forms;

namespace MivaLor
{
	/// <summary>
	/// Sommario di AsForm.
	/// </summary>
	public class AsForm : System.Windows.Forms.Form
	{
		public AsForm()
		{
			// Every derived window opens with no border and no title bar.
			this.FormBorderStyle = FormBorderStyle.None;
		}
	}
}
