/*
 * Extends the toolbar button with designer-visible settings: a form name to open, whether to open
 * it and whether modally, an MDI parent, text colour and font, and a read-only error text; the
 * class only stores these values.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace MivaLor
{
	/// <summary>
	/// Riepilogo per AsToolBarButton
	/// </summary>
	public class AsToolBarButton : System.Windows.Forms.ToolBarButton
	{
		// Variabili di classe
		protected string errore;
		protected bool modale;
		protected System.Windows.Forms.Form mdiParent;
		protected string finestra="";
		protected bool apriFinestra=true;
		/// <summary>
		/// These two fields are static, so every AsToolBarButton shares one colour and one font,
		/// and setting ColoreTesto or FontTesto on any button changes them for all buttons.
		/// </summary>
		private static Color coloreTesto=SystemColors.MenuText;
		private static Font fontTesto=SystemInformation.MenuFont;

		public AsToolBarButton()
		{
		}

		[Category("DorteVel"),Description("Colore del testo del pulsante")]
		public Color ColoreTesto
		{
			set {coloreTesto=value;}
			get {return coloreTesto;}
		}

		[Category("DorteVel"),Description("Font del testo del menu")]
		public Font FontTesto
		{
			set {fontTesto=value;}
			get {return fontTesto;}
		}

		[Description("Finestra da aprire al click"),Category("DorteVel")]
		public string Finestra
		{
			set {finestra=value;}
			get {return finestra;}
		}

		/// <summary>
		/// DefaultValue(false) matches the field's default, so the designer writes Modale to code
		/// only when it is true.
		/// </summary>
		[Description("Indica se la finestra deve essere aperta come modale"),DefaultValue(false),Category("DorteVel")]
		public bool Modale
		{
			set {modale=value;}
			get {return modale;}
		}

		[DefaultValue(true),Description("Indica se la finestra indicata deve essere aperta al click sul menu"),Category("DorteVel")]
		public bool ApriFinestra
		{
			set {apriFinestra=value;}
			get {return apriFinestra;}
		}

		[Description("Indica l'eventuale finestra padre"),Category("DorteVel")]
		public System.Windows.Forms.Form MdiParent
		{
			set {mdiParent=value;}
			get {return mdiParent;}
		}

		[Description("Riporta l'errore accaduto durante la visualizzazione della finestra"),Category("DorteVel")]
		public string Errore
		{
			// Errore has no setter, and errore is protected, so only a derived class can fill it.
			get {return errore;}
		}
	}
}
