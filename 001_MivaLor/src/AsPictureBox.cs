/*
 * Shows an image in a PictureBox under its own size mode, keeping the caller's original image and
 * choosing what the base control displays. Setting Image or SizeMode, or resizing the control,
 * calls ImpostaImmagine. That method maps the mode to a base mode, or for Adatta builds a scaled
 * copy that fits the control while keeping the aspect ratio.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MivaLor
{
	/// <summary>
	/// Description résumée de AsPictureBox.
	/// </summary>
	public class AsPictureBox : System.Windows.Forms.PictureBox
	{
		#region MEMBRI PRIVATI

		private Image ImmagineOriginale;
		private AsPictureBoxSizeMode modoVista;
		/// <summary>
		/// The bitmap that Adatta last made, disposed when the next one replaces it.
		/// </summary>
		private Bitmap ImmagineAdattata;

		#endregion

		#region COSTRUTTORI

		public AsPictureBox()
		{
		}

		#endregion

		#region PROPRIETA'

		public new Image Image
		{
			set
			{
				ImmagineOriginale = value;
				base.Image = ImmagineOriginale;
				ImpostaImmagine();
			}
			get
			{
				return base.Image;
			}
		}

		public SizeF DimensioniImmagine
		{
			get
			{
				// In Adatta mode this reports the size of the scaled copy rather than the
				// original, and it throws when no image is set.
				return base.Image.PhysicalDimension;
			}
		}

		public new AsPictureBoxSizeMode SizeMode
		{
			set
			{
				modoVista = value;
				ImpostaImmagine();
			}
			get
			{
				return modoVista;
			}
		}

		#endregion

		#region METODI PRIVATI

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
		}

		protected override void OnResize(EventArgs e)
		{
			// Rebuilding is skipped during disposal; otherwise Adatta recomputes its copy for the
			// new size.
			if (!this.Disposing && !this.IsDisposed)
				ImpostaImmagine();
			
			base.OnResize (e);
		}

		private Form FinestraPrincipale(Form Finestra)
		{
			if (Finestra.MdiParent == null)
				return Finestra;
			else
				return Finestra.MdiParent;
		}

		/// <summary>
		/// Recursively refreshes every descendant of Controllo, skipping this control itself, which
		/// is matched by hash code.
		/// </summary>
		private void RefreshControlliFigli(Control Controllo)
		{
			foreach (Control Oggetto in Controllo.Controls)
			{
				if (Oggetto.GetHashCode() != this.GetHashCode())
					Oggetto.Refresh();	

				if (Oggetto.Controls != null)
					RefreshControlliFigli(Oggetto);
			}
		}

		private void ImpostaImmagine()
		{
			try
			{
				// Without an original image nothing changes. Any exception thrown below is
				// swallowed and the previous display stays; for example, a collapsed control would
				// produce a Bitmap of zero width or height.
				if (ImmagineOriginale != null && !this.Disposing)
				{
					switch (modoVista)
					{
						case AsPictureBoxSizeMode.Normale:
							base.Image = ImmagineOriginale;
							base.SizeMode = PictureBoxSizeMode.Normal;
							break;
						case AsPictureBoxSizeMode.Centra:
							base.Image = ImmagineOriginale;
							base.SizeMode = PictureBoxSizeMode.CenterImage;
							break;
						case AsPictureBoxSizeMode.Adatta:
							int originalX = ImmagineOriginale.Width;
							int originalY = ImmagineOriginale.Height;
						
							double immagineRapporto = (double)originalX / originalY;
							double finestraRapporto = (double)this.Width / this.Height;
						
							Bitmap ResizedBitmap;

							// The wider ratio decides which side is bound: a 400x200 image (ratio
							// 2) in a 300x300 control (ratio 1) gets width 300 and height
							// 300/2=150.
							if (immagineRapporto > finestraRapporto)
								ResizedBitmap = new Bitmap(ImmagineOriginale,this.Width,(int)(this.Width / immagineRapporto));
							else
								ResizedBitmap = new Bitmap(ImmagineOriginale,(int)(this.Height * immagineRapporto),this.Height);

							base.Image = ResizedBitmap;
							// The old copy is disposed only after base.Image points to the new
							// one, so the control never shows a disposed bitmap.
							if (ImmagineAdattata != null) ImmagineAdattata.Dispose();
							ImmagineAdattata = ResizedBitmap;
							base.SizeMode = PictureBoxSizeMode.CenterImage;
							break;
						case AsPictureBoxSizeMode.Strech:
							base.Image = ImmagineOriginale;
							base.SizeMode = PictureBoxSizeMode.StretchImage;
							break;
						default:
							base.Image = ImmagineOriginale;
							base.SizeMode = PictureBoxSizeMode.Normal;
							break;
					}

				}
			}
			catch
			{}
		}
		#endregion
	}
}
