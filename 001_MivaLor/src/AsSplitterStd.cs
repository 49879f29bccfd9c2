/*
 * Splitter that can collapse its target to zero and reopen it to the last nonzero size, either
 * through the Chiuso property or by clicking a PictureBox button kept centered along the splitter.
 * The field dimensione holds the size to restore, and every path that collapses first copies a
 * nonzero SplitPosition into it. Resize and SplitterMoved both re-center the button and reset its
 * image through PulsanteMouseFuori. The button's own mouse events switch between hover and resting
 * images, chosen by dock side, open or closed state, and whether the splitter is at least 16
 * pixels both ways. SplitterMoved also compares Chiuso with the stored previous state and raises
 * OnStatoChange only when it changed, while the splitter's own mouse enter and leave swap its back
 * color between ColoreMouseSopra and the color last set through BackColor.
 */
namespace MivaLor
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class AsSplitterStd : Splitter
	{
		/// <summary>
		/// Size restored when the splitter reopens; starts at 100 and is overwritten by every
		/// nonzero SplitPosition seen on a move, a button click or Chiuso = true.
		/// </summary>
		int					dimensione			= 100;
		System.Drawing.Color coloreMouseSopra	= System.Drawing.Color.SkyBlue;
		/// <summary>
		/// Resting color restored on mouse leave; kept in step by the BackColor setter so the hover
		/// color never replaces it.
		/// </summary>
		System.Drawing.Color coloreStandard		= System.Drawing.SystemColors.Control;
		private System.ComponentModel.IContainer components;
		System.Windows.Forms.ImageList imlSplitter16;
		System.Windows.Forms.ImageList imlSplitter8;
		/// <summary>
		/// Closed state as of the last SplitterMoved, so OnStatoChange fires on a change between
		/// open and closed, not on every move.
		/// </summary>
		bool statoPrecedenteChiuso=false;
		System.Windows.Forms.ImageList imlPulsanteOriz;
		System.Windows.Forms.ImageList imlPulsanteVert;
		/// <summary>
		/// Length in pixels of the button along the splitter, matching the 40-pixel side of the
		/// imlPulsanteOriz and imlPulsanteVert images.
		/// </summary>
		int dimensionePulsante					= 40;
		private System.Windows.Forms.PictureBox picPulsante;
		//dichiaro gestore evento dichiarando delegato
		public delegate void StatoChange(object sender, AsSplitterStatoChangeEventArgs e);
		//dichiaro evento
		[Category("DorteVel")]
		[Description("Quando cambia lo stato Chiuso")]
		public event StatoChange OnStatoChange;
		[Category("DorteVel")]
			[Description("Colore associato al controllo quando il mouse è sopra")]
		public System.Drawing.Color ColoreMouseSopra
		{
			get { return this.coloreMouseSopra; }
			set { this.coloreMouseSopra = value; }
		}
		/// <summary>
		/// Setting BackColor also records it as the resting color; hover changes write
		/// base.BackColor directly so they don't overwrite it.
		/// </summary>
		public override System.Drawing.Color BackColor
		{
			get { return base.BackColor; }
			set 
			{ 
				this.coloreStandard = value;
				base.BackColor = this.coloreStandard;
			}
		}
		public override DockStyle Dock
		{
			get	{ return base.Dock;	}
			set
			{
				base.Dock = value;
				// The button may not exist yet when Dock is set during construction, so it is
				// sized only once created. Top or Bottom gets width 40 and the horizontal
				// background, other docks height 40 and the vertical one; the other dimension is
				// set later by PosizionaPulsante.
				if(this.picPulsante!=null)
				{
					if(this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Top)
						this.picPulsante.Width = dimensionePulsante;
					else
						this.picPulsante.Height = dimensionePulsante;
					if(base.Dock == DockStyle.Bottom || base.Dock == DockStyle.Top)
						this.picPulsante.BackgroundImage = this.imlPulsanteOriz.Images[0];
					else
						this.picPulsante.BackgroundImage = this.imlPulsanteVert.Images[0];
				}
			}
		}
		[Category("DorteVel")]
			[Description("Valore che indica se il controllo è chiuso")]
		public bool Chiuso
		{
			// Closed means the target has size 0.
			get { return SplitPosition == 0; }
			set 
			{ 
				if(value)
				{
					// Collapsing an already closed splitter keeps the old dimensione, so setting
					// true twice and then false still reopens to the earlier size, e.g. 250 rather
					// than 0.
					if(this.SplitPosition>0) this.dimensione = this.SplitPosition;
					SplitPosition = 0;
				}
				else SplitPosition = this.dimensione;
			}
		}
	

		public AsSplitterStd()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.picPulsante.BringToFront();
			// The button is a child of the splitter, so its Top and Left are relative to the
			// splitter.
			this.Controls.Add(this.picPulsante);
			// MinSize 0 lets the target shrink to 0, which is the state Chiuso reports as closed.
			this.MinSize = 0;
			// Captures the default back color before any hover can change it.
			this.coloreStandard = this.BackColor;
			this.SplitterMoved += new SplitterEventHandler(AsSplitter_SplitterMoved);
			// Seeded so the first move raises OnStatoChange only if the state really changed.
			statoPrecedenteChiuso = this.Chiuso;
			if(this.Dock == DockStyle.Bottom || this.Dock == DockStyle.Top)
				this.picPulsante.Width = dimensionePulsante;
			else
				this.picPulsante.Height = dimensionePulsante;
			if(base.Dock == DockStyle.Bottom || base.Dock == DockStyle.Top)
				this.picPulsante.BackgroundImage = this.imlPulsanteOriz.Images[0];
			else
				this.picPulsante.BackgroundImage = this.imlPulsanteVert.Images[0];
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AsSplitterStd));
			this.imlSplitter16 = new System.Windows.Forms.ImageList(this.components);
			this.imlSplitter8 = new System.Windows.Forms.ImageList(this.components);
			this.imlPulsanteOriz = new System.Windows.Forms.ImageList(this.components);
			this.imlPulsanteVert = new System.Windows.Forms.ImageList(this.components);
			this.picPulsante = new System.Windows.Forms.PictureBox();
			// 
			// imlSplitter16
			// 
			this.imlSplitter16.ImageSize = new System.Drawing.Size(16, 16);
			this.imlSplitter16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSplitter16.ImageStream")));
			this.imlSplitter16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imlSplitter8
			// 
			this.imlSplitter8.ImageSize = new System.Drawing.Size(8, 8);
			this.imlSplitter8.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSplitter8.ImageStream")));
			this.imlSplitter8.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imlPulsanteOriz
			// 
			this.imlPulsanteOriz.ImageSize = new System.Drawing.Size(40, 8);
			this.imlPulsanteOriz.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPulsanteOriz.ImageStream")));
			this.imlPulsanteOriz.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imlPulsanteVert
			// 
			this.imlPulsanteVert.ImageSize = new System.Drawing.Size(8, 40);
			this.imlPulsanteVert.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPulsanteVert.ImageStream")));
			this.imlPulsanteVert.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// picPulsante
			// 
			this.picPulsante.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(180)), ((System.Byte)(187)), ((System.Byte)(191)));
			this.picPulsante.Cursor = System.Windows.Forms.Cursors.Hand;
			this.picPulsante.Location = new System.Drawing.Point(495, 17);
			this.picPulsante.Name = "picPulsante";
			this.picPulsante.Size = new System.Drawing.Size(24, 16);
			this.picPulsante.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.picPulsante.TabIndex = 21;
			this.picPulsante.TabStop = false;
			this.picPulsante.Click += new System.EventHandler(this.picPulsante_Click);
			this.picPulsante.MouseEnter += new System.EventHandler(this.picPulsante_MouseEnter);
			this.picPulsante.MouseHover += new System.EventHandler(this.picPulsante_MouseHover);
			this.picPulsante.MouseLeave += new System.EventHandler(this.picPulsante_MouseLeave);
			// 
			// This
			// 
			this.Resize += new System.EventHandler(this.AsSplitter_Resize);
			this.MouseEnter += new System.EventHandler(this.AsSplitter_MouseEnter);
			this.MouseLeave += new System.EventHandler(this.AsSplitter_MouseLeave);
		}

		#region Eventi
		private void AsSplitter_Resize(object sender, System.EventArgs e)
		{
			this.PosizionaPulsante();
		}

		private void AsSplitter_SplitterMoved(object sender, SplitterEventArgs e)
		{
			this.PosizionaPulsante();
			// Remembers every nonzero position, so a later collapse by click or Chiuso reopens to
			// where the user last dragged.
			if(this.SplitPosition>0)
				dimensione = this.SplitPosition;
			if(this.Chiuso!=statoPrecedenteChiuso && this.OnStatoChange!=null)
			{
			//chiamo evento				
				OnStatoChange(this, new AsSplitterStatoChangeEventArgs(this.Chiuso));
			}
			statoPrecedenteChiuso = this.Chiuso;
			Invalidate();
		}
		#endregion
		/// <summary>
		/// Centers the button on the long axis and stretches it across the short one, then shows
		/// the resting image, since the open or closed state may have just changed. Docks other
		/// than the four sides move nothing.
		/// </summary>
		private void PosizionaPulsante()
		{
			switch (this.Dock)
			{
				case DockStyle.Left:
				case DockStyle.Right:
					this.PosizionaCentroVerticale();
					break;
				case DockStyle.Bottom:
				case DockStyle.Top:
					this.PosizionaCentroOrizzontale();
					break;
			}
			this.PulsanteMouseFuori();
		}

		private void PosizionaCentroOrizzontale()
		{
			this.picPulsante.Top = 0;
			// Example: splitter width 500 and button width 40 give Left = 230.
			this.picPulsante.Left = (this.Width - this.picPulsante.Width) / 2;
			this.picPulsante.Height = this.Height;
		}

		private void PosizionaCentroVerticale()
		{
			this.picPulsante.Top = (this.Height - this.picPulsante.Height) / 2;
			this.picPulsante.Left = 0;
			this.picPulsante.Width = this.Width;
		}

		#region eventi
		/// <summary>
		/// Toggles like Chiuso: a nonzero position is saved before collapsing, and zero reopens to
		/// the saved dimensione.
		/// </summary>
		private void picPulsante_Click(object sender, System.EventArgs e)
		{
			if(this.SplitPosition>0)
			{
				this.dimensione = this.SplitPosition;
				this.SplitPosition = 0;
			}
			else
				this.SplitPosition = this.dimensione;
		}

		private void AsSplitter_MouseEnter(object sender, System.EventArgs e)
		{
			// Written to base.BackColor so the overridden setter does not store the hover color as
			// the resting one.
			base.BackColor = this.coloreMouseSopra;
		}

		private void AsSplitter_MouseLeave(object sender, System.EventArgs e)
		{
			base.BackColor = this.coloreStandard;
		}

		private void picPulsante_MouseEnter(object sender, System.EventArgs e)
		{
			this.PulsanteMouseSopra();
		}

		private void picPulsante_MouseHover(object sender, System.EventArgs e)
		{
			this.PulsanteMouseSopra();
		}
		private void picPulsante_MouseLeave(object sender, System.EventArgs e)
		{
			this.PulsanteMouseFuori();
		}
		/// <summary>
		/// Picks the hover image: the 16-pixel list when the splitter is at least 16 wide and high,
		/// otherwise the 8-pixel list. Open uses index 4, 6, 0 or 2 for Left, Right, Top or Bottom;
		/// closed swaps Left with Right and Top with Bottom, so a closed Left splitter shows the
		/// same index as an open Right one. Fill or None leaves the image as it was.
		/// </summary>
		private void PulsanteMouseSopra()
		{
			if(this.Width>=16 && this.Height>=16)
			{
				if(this.SplitPosition>0)
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter16.Images[4];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter16.Images[6];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter16.Images[0];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter16.Images[2];
							break;
					}
				}
				else
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter16.Images[6];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter16.Images[4];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter16.Images[2];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter16.Images[0];
							break;
					}
				}
			}
			else
			{
				if(this.SplitPosition>0)
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter8.Images[4];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter8.Images[6];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter8.Images[0];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter8.Images[2];
							break;
					}
				}
				else
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter8.Images[6];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter8.Images[4];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter8.Images[2];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter8.Images[0];
							break;
					}
				}
			}
		}

		/// <summary>
		/// Same choice as PulsanteMouseSopra but each index is one higher (5, 7, 1, 3 when open),
		/// giving the resting image for each case.
		/// </summary>
		private void PulsanteMouseFuori()
		{
			if(this.Width>=16 && this.Height>=16)
			{
				if(this.SplitPosition>0)
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter16.Images[5];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter16.Images[7];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter16.Images[1];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter16.Images[3];
							break;
					}
				}
				else
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter16.Images[7];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter16.Images[5];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter16.Images[3];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter16.Images[1];
							break;
					}
				}
			}
			else
			{
				if(this.SplitPosition>0)
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter8.Images[5];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter8.Images[7];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter8.Images[1];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter8.Images[3];
							break;
					}
				}
				else
				{
					switch (this.Dock)
					{
						case DockStyle.Left:
							this.picPulsante.Image = this.imlSplitter8.Images[7];
							break;
						case DockStyle.Right:
							this.picPulsante.Image = this.imlSplitter8.Images[5];
							break;
						case DockStyle.Top:
							this.picPulsante.Image = this.imlSplitter8.Images[3];
							break;
						case DockStyle.Bottom:
							this.picPulsante.Image = this.imlSplitter8.Images[1];
							break;
					}
				}
			}
		}
		#endregion
	}
}
