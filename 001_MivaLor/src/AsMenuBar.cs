using System;
using System.Drawing;
using System.Windows.Forms;

namespace MivaLor
{
	/// <summary>
	/// Click data for a bar button: its caption and the submenu items moved onto its context menu.
	/// </summary>
	public class asMenuBarButtonClickEventArgs : System.EventArgs
	{
		private string text;
		private Menu.MenuItemCollection menuItems;

		public asMenuBarButtonClickEventArgs( string Text, Menu.MenuItemCollection MenuItems)
		{
			text = Text;
			menuItems = MenuItems;
		}
		
		public string Text{get{return text;}}
		public Menu.MenuItemCollection MenuItems{get{return menuItems;}}
	}

	/// <summary>
	/// Riepilogo per AsMenuBar.
	/// </summary>
	public class AsMenuBar : Panel
	{		
		public delegate void asMenuBarButtonClick(object sender, asMenuBarButtonClickEventArgs e);

		//Variabili di classe / controlli
		System.Windows.Forms.Timer tmrMenu = new System.Windows.Forms.Timer();
		System.Windows.Forms.Timer tmrScorriAuto = new System.Windows.Forms.Timer();
		public event asMenuBarButtonClick OnAsMenuBarButtonClick;
		MainMenu mm;			
		private Panel pnlCentrale;
		AsMenuBarButton PulsanteCorrente;
		AsMenuBarButton btnScorriSinistra;
		AsMenuBarButton btnScorriDestra;
		int DeltaX=30;
		int x;
		Form finestra;
		int MaxLarghezza;
		string errore;

		public AsMenuBar()
		{	
			// DesignMode is always false inside a constructor, so the timers are set up in the
			// designer too.
			if(!DesignMode)
			{
				tmrMenu.Interval=100;
				tmrMenu.Tick+=new EventHandler(this.tmrMenu_Tick);
				
				tmrScorriAuto.Interval=250;
				tmrScorriAuto.Tick+=new EventHandler(this.tmrScorriAuto_Tick);
			}	
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// No messages are pumped here: a quit still queued would be taken from the
				// program's message loop, which would never end.
				tmrMenu.Stop();
				tmrMenu.Dispose();
				tmrScorriAuto.Stop();
				tmrScorriAuto.Dispose();
				
				// Svuota la collection
				if(this.Controls != null)
				{
					// Disposing a child removes it from Controls, so index 0 is disposed Count
					// times.
					int totale=Controls.Count;
					for(int contatore=0;contatore<totale;contatore++)
						this.Controls[0].Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Order matters: the left arrow docks first, then the logo and right arrow on the right,
		/// and the central panel filled last, so it takes the space left between them.
		/// </summary>
		public void Init(MainMenu MenuDaCollegare)
		{
			try
			{
				mm = MenuDaCollegare;
				finestra=this.FindForm();
				
				// Crea il pulsante sinistro di scorrimento
				this.btnScorriSinistra=new AsMenuBarButton();
				this.btnScorriSinistra.Dock=DockStyle.Left;
				this.btnScorriSinistra.Width=18;
				this.btnScorriSinistra.Text="<";
				this.btnScorriSinistra.TextAlign=ContentAlignment.MiddleCenter;
				this.btnScorriSinistra.FlatStyle=FlatStyle.Flat;
				this.btnScorriSinistra.Click+=new System.EventHandler(this.pulsanteSinistra_Click);
				this.btnScorriSinistra.MouseDown+=new System.Windows.Forms.MouseEventHandler(this.btnScorri_MouseDown);
				this.btnScorriSinistra.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.btnScorri_MouseUp);
				this.Controls.Add(btnScorriSinistra);
				btnScorriSinistra.BringToFront();

				// Crea il logo
				PictureBox pb=new PictureBox();
				// The logo comes from an embedded resource; if it is missing the exception is
				// caught below and the bar is left half built, with only errore set.
				pb.Image=new Bitmap(this.GetType().Assembly.GetManifestResourceStream("MivaLor.imgPellarioLogo.jpg"));
				pb.SizeMode=PictureBoxSizeMode.Zoom;
				pb.Width=50;
				pb.Cursor=Cursors.Hand;
				pb.Click+=new EventHandler(this.apb_Click);
				this.Controls.Add(pb);
				pb.Dock=DockStyle.Right;
				// Region trims one pixel from each side; it uses the height at this point and does
				// not follow later resizes.
				pb.Region=new System.Drawing.Region(new Rectangle(1,1,pb.Width-2,pb.Height-2));
				pb.BringToFront();
				
				// Crea il pulsante destro di scorrimento
				this.btnScorriDestra=new AsMenuBarButton();
				this.btnScorriDestra.Dock=DockStyle.Right;
				this.btnScorriDestra.Width=18;
				this.btnScorriDestra.Text=">";
				this.btnScorriDestra.TextAlign=ContentAlignment.MiddleCenter;
				this.btnScorriDestra.FlatStyle=FlatStyle.Flat;
				this.btnScorriDestra.Click+=new System.EventHandler(this.pulsanteDestra_Click);
				this.btnScorriDestra.MouseDown+=new System.Windows.Forms.MouseEventHandler(this.btnScorri_MouseDown);
				this.btnScorriDestra.MouseUp+=new System.Windows.Forms.MouseEventHandler(this.btnScorri_MouseUp);
				this.Controls.Add(btnScorriDestra);
				btnScorriDestra.BringToFront();

				// Crea la collection central per i pulsanti
				pnlCentrale=new Panel();
				this.Controls.Add(pnlCentrale);				
				pnlCentrale.Dock=DockStyle.Fill;
				pnlCentrale.BringToFront();

				// Aggiorna il menu
				this.MenuAggiorna();
			}
			catch(System.Exception except)
			{
				errore=except.Message;
			}
		}

		/// <summary>
		/// Takes the owning form's menu and then removes it from the form, so the bar replaces the
		/// menu strip. FindForm must already return the form, or this throws.
		/// </summary>
		public void Init()
		{
			Init(this.FindForm().Menu);
			if(!DesignMode) finestra.Menu=null;
		}
		
		public void MenuAggiorna()
		{
			AsMenuBarButton btnMain;
				
			// Popola la cellection con i nuovi pulsanti
			foreach(MenuItem miMain in mm.MenuItems)
			{						    						    		
				// Crea un pulsante				
				btnMain=new AsMenuBarButton();
				btnMain.Dock=DockStyle.Left;
				Graphics g=this.CreateGraphics();
				// Width is the measured text plus 6 pixels; a 40.7 pixel caption gives a 46 pixel
				// button.
				int larghezza=(int)g.MeasureString(miMain.Text,btnMain.Font).Width;
				g.Dispose();
				btnMain.Width=larghezza+6;
				btnMain.Top=0;
				btnMain.Text=miMain.Text;
				btnMain.Enabled=miMain.Enabled;
				btnMain.TextAlign=ContentAlignment.MiddleCenter;
				btnMain.FlatStyle=FlatStyle.Flat;
				btnMain.Click+=new EventHandler(this.pulsante_Click);
				ContextMenu cm=new ContextMenu();

				// Aggiungi a ciscun pulsante un menu contestuale ad esso collegato
				int totale=miMain.MenuItems.Count;
				for(int contatore=0;contatore<totale;contatore++)
				{
					// Adding a MenuItem to another menu removes it from its old parent, so index 0
					// is always the next item and the main menu's submenus are emptied.
					cm.MenuItems.Add(miMain.MenuItems[0]);
				}
				btnMain.ContextMenu=cm;

				try
				{
					AsMenuItem asmi=(AsMenuItem)miMain;
				}
				catch(Exception)
				{
				}
				
				// Aggiungi il controllo alla lista
				pnlCentrale.Controls.Add(btnMain);				
				// With Dock Left, BringToFront puts each new button to the right of the earlier
				// ones; MaxLarghezza ends as the right edge of the last button.
				btnMain.BringToFront();
				MaxLarghezza=btnMain.Left+btnMain.Width;
			}	
		}

		public Menu.MenuItemCollection MenuPulsante(MenuItem mi)
		{
			// Scansiona le collection cercando il menu da riempire
			foreach(Control t in pnlCentrale.Controls)
			{
				// Se è un pulsante
				if(t is Button)
				{
					// Trasformalo in pulsante
					Button b=(Button)t;
						
					// Se il pulsante soddisfa le condizioni di setup
					if(b.Text==mi.Text)
					{
						// Ritorna il riferimento alla sub-collection MenuItem
						return b.ContextMenu.MenuItems;
					}
				}
			}

			// Ritorna null in caso di fallimento
			return null;
		}
				
		private void pulsanteSinistra_Click(object sender, System.EventArgs e)
		{
			x-=DeltaX;
			// The offset stops at 0 on the left; on the right the arrow turns off once the last
			// button is in view.
			if(x<0)x=0;
			// A plain panel does not scroll: a negative left padding moves the docked buttons.
			pnlCentrale.Padding=new Padding(-x,0,0,0);
			this.AbilitazionePulsantiScorrimento();
		}

		private void pulsanteDestra_Click(object sender, System.EventArgs e)
		{
			x+=DeltaX;
			pnlCentrale.Padding=new Padding(-x,0,0,0);
			this.AbilitazionePulsantiScorrimento();
		}				

		private void btnScorri_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			tmrScorriAuto.Start();
		}

		private void btnScorri_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			tmrScorriAuto.Stop();
		}

		private void tmrScorriAuto_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// Determina il controllo che ha il focus e crealo come pulsante
				AsMenuBarButton b=(AsMenuBarButton)this.GetChildAtPoint(this.PointToClient(Control.MousePosition));
				
				// Se il pulsante sotto il mouse è il pulsante sinistro di scorrimento e il focus
				// è stato acquisito eseugi l'operazione
				if(b==btnScorriSinistra && btnScorriSinistra.Focused)
				{
					this.pulsanteSinistra_Click(sender,e);
				}
				
				// Se il pulsante sotto il mouse è il pulsante destro di scorrimento e il focus
				// è stato acquisito eseugi l'operazione
				else if(b==btnScorriDestra && btnScorriDestra.Focused)
				{
					this.pulsanteDestra_Click(sender,e);
				}
			}
			catch
			{
				// Ferma il timer se nessun contorllo è stato eseguito
				tmrScorriAuto.Stop();
			}
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			// Se è in run time, con la barra costruita da Init
			if(!this.DesignMode && pnlCentrale!=null)
			{
				this.AbilitazionePulsantiScorrimento();	
				// The panel's region is reset on each paint to keep a 2 pixel margin, leaving the
				// light and dark lines below visible.
				pnlCentrale.Region=new Region(new Rectangle(2,2,pnlCentrale.Width-4,pnlCentrale.Height-4));
			}

			// Ottiene il disegno della superficie
			base.OnPaint(e);
			
			// Se è in run time
			if(!this.DesignMode)
			{
			
				// Disegna le 2 linee colorate
				using(Pen chiara=new Pen(AsColor.GetColoreLuceChiara(this.BackColor),1))
					e.Graphics.DrawLines(chiara,new Point[]{new Point(0,1),new Point(this.Width,1)});				
				using(Pen scura=new Pen(AsColor.GetColoreOmbraScura(this.BackColor),1))
					e.Graphics.DrawLines(scura,new Point[]{new Point(0,this.Height-1),new Point(this.Width,this.Height-1)});
			}
		}	
		
		private void AbilitazionePulsantiScorrimento()
		{
			// Se è in run time
			if(!this.DesignMode)
			{
							
				// Se il pulsante è raggiungibile spostando la barra a sinistra
				if(MaxLarghezza+pnlCentrale.DisplayRectangle.X>pnlCentrale.Width)
				{
					// Abilita il pulsante
					btnScorriDestra.Enabled=true;
					btnScorriDestra.Text=">";
				}
				else
				{
					// Disabilita il pulsante
					btnScorriDestra.Enabled=false;
					btnScorriDestra.Text="";
				}
				
				// Se il pulsante sinistro di scorrimento è raggiungibile
				if(pnlCentrale.DisplayRectangle.X<0)
				{
					// Abilita il pulsante
					btnScorriSinistra.Enabled=true;
					btnScorriSinistra.Text="<";
				}
				else
				{
					// Diasbilita il pulsante
					btnScorriSinistra.Enabled=false;
					btnScorriSinistra.Text="";
				}
			}
		}

		private void pulsante_Click(object sender, EventArgs e)
		{		
			try
			{
				AsMenuBarButton f=(AsMenuBarButton)sender;
				
				if(this.OnAsMenuBarButtonClick!=null)
					OnAsMenuBarButtonClick(sender, new asMenuBarButtonClickEventArgs(f.Text,f.ContextMenu.MenuItems));
			
				ApreMenu(f);
			}
			catch(System.Exception except)
			{
				errore=except.Message;
			}
		}		

		/// <summary>
		/// While a submenu is open, moving the cursor onto another button of the active form closes
		/// the menu and opens that button's submenu, as a menu bar does.
		/// </summary>
		private void tmrMenu_Tick(object sender, System.EventArgs e)
		{
			// Se non è in design time
			if(!this.DesignMode)
			{
				try
				{
					// Determina in quale pulsante si trova il cursore
					Control t;
					t=pnlCentrale.GetChildAtPoint(pnlCentrale.PointToClient(Control.MousePosition));
				
					if(t!=null)
					{
						// e se la finestra con il menu è appena stata attivata
						if(Form.ActiveForm==this.finestra)
						{
						
							// Cerca il diverso pulsante, se non è lo stesso
							AsMenuBarButton nuovoPulsante=(AsMenuBarButton)t;
							if(nuovoPulsante != PulsanteCorrente)
							{
								// Apre il menu sul nuovo pulsante
								ApreMenu(nuovoPulsante);
							}
						}
					}
				}
				catch(System.Exception except)
				{
					errore=except.Message;
				}
			}
		}
		
		/// <summary>
		/// ContextMenu.Show blocks until the menu closes. If it stayed open more than 0.2 s it
		/// counts as a real opening and the hover timer stops; a shorter call clears
		/// PulsanteCorrente and returns false.
		/// </summary>
		private bool ApreMenu(AsMenuBarButton Pulsante)
		{
			// Se non è in design time		
			if(!this.DesignMode)
			{
				// Chiude tutti i menu dell'applicazione
				AsWin32Api.EndMenu();
		
				// Imposta il timer
				tmrMenu.Start();

				// Imposta il pulsante attualmente nel menu come il pulsante corrente
				PulsanteCorrente=Pulsante;

				// Ottiene l'orario attuale
				DateTime dopo, prima;
				prima=System.DateTime.Now;

				// Visualizza il menu relativo a questo pulsante
				Pulsante.ContextMenu.Show(finestra,new Point(Pulsante.Left+btnScorriSinistra.Width,Pulsante.Height + this.Top));

				// Ottiene l'orario successivo
				dopo=System.DateTime.Now;
								
				// Se la form era attiva e il timer funziona	
				if(prima.AddSeconds(0.2)<dopo)
				{
					// Ferma il timer se è il pulsante corrente a chiamare la procedura 
					if(PulsanteCorrente!=null && Pulsante==PulsanteCorrente){tmrMenu.Stop();}
					
					// Ritorna true
					return true;
				}
				else
				{
					// Cancella il pulsante corrente
					PulsanteCorrente=null;
					return false;
				}
			}
			else
			{
				return false;
			}
		}

		private void apb_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start("http://www.pellario.it");
			}
			catch(System.Exception except)
			{
				this.errore=except.Message;
			}
		}
	}
}
