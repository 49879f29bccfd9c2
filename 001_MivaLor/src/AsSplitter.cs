/*
 * A Splitter with a PictureBox button centred along its length. A click on the button collapses
 * the splitter to SplitPosition 0, and the next click restores the last non-zero position.
 * dimensione carries that remembered size between the click handler, the Chiuso property and the
 * SplitterMoved handler, while statoPrecedenteChiuso lets SplitterMoved raise OnStatoChange only
 * when the open or closed state flips. Resizing or moving the splitter re-centres the button, and
 * the mouse handlers swap bar and button colours and choose the button image by dock side, state,
 * bar thickness and hover. The Dock, BackColor and image properties keep the button's size, colour
 * and background image in step when the bar changes orientation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

namespace MivaLor
{
    public class AsSplitter : Splitter
    {
        private IContainer components;
        private PictureBox picPulsante;
        private ImageList imlSplitter16;
        private ImageList imlSplitter8;
        /// <summary>
        /// Last non-zero SplitPosition, restored when the splitter reopens; it starts at 100, so
        /// reopening before any drag goes to 100.
        /// </summary>
        private int dimensione = 100;
        /// <summary>
        /// Closed state seen at the previous SplitterMoved, compared with the current one to decide
        /// whether OnStatoChange fires.
        /// </summary>
        private bool statoPrecedenteChiuso;
        private Color coloreMouseSopra = Color.SkyBlue;
        /// <summary>
        /// Colour the bar and button go back to on mouse leave; it is replaced whenever BackColor
        /// is set.
        /// </summary>
        private Color coloreStandard = SystemColors.Control;
        /// <summary>
        /// When true, the button keeps its own colour and background images: the hover handlers
        /// leave its colour alone, and ColorePulsante and the image setters only take effect then.
        /// </summary>
        private bool pulsanteConColorePersonalizzato;
        [Description("Quando cambia lo stato Chiuso"), Category("DorteVel")]
        public event StatoChange OnStatoChange;
        [Category("DorteVel"), Description("Colore associato al controllo quando il mouse è sopra")]
        public Color ColoreMouseSopra
        {
            get
            {
                return this.coloreMouseSopra;
            }
            set
            {
                this.coloreMouseSopra = value;
            }
        }
        [Description("valore che indica se il pulsante ha un colore personalizzato oppure se ha lo stesso colore della barra"), Category("DorteVel"), DefaultValue(false)]
        public bool _PulsanteConColorePersonalizzato
        {
            get
            {
                return this.pulsanteConColorePersonalizzato;
            }
            set
            {
                this.pulsanteConColorePersonalizzato = value;
            }
        }
        [Category("DorteVel"), Description("Ottiene od imposta (se vera la proprietà _PulsanteConColorePersonalizzato) il colore associato al pulsante")]
        public Color ColorePulsante
        {
            get
            {
                return this.picPulsante.BackColor;
            }
            set
            {
                // Setting the colour while the custom flag is false is silently dropped, so the
                // flag has to be set first.
                if (this.pulsanteConColorePersonalizzato)
                {
                    this.picPulsante.BackColor = value;
                }
            }
        }
        [Description("OttieneOttiene od imposta (se vera la proprietà _PulsanteConColorePersonalizzato) l'immagine del pulsante quando la barra è orizzontale"), Category("DorteVel")]
        public Image ImmaginePulsanteOrizzontale
        {
            get
            {
                return this.immaginePulsanteOrizzontale;
            }
            set
            {
                // The image is always stored but is shown only for a Top or Bottom bar with the
                // custom flag on; the Dock setter applies the stored image later if the
                // orientation changes.
                this.immaginePulsanteOrizzontale = value;
                if (this.pulsanteConColorePersonalizzato && ((Dock == System.Windows.Forms.DockStyle.Top) || (Dock == System.Windows.Forms.DockStyle.Bottom)))
                {
                    this.picPulsante.BackgroundImage = value;
                }
            }
        }
        [Description("Ottiene od imposta (se vera la proprietà _PulsanteConColorePersonalizzato) l'immagine del pulsante quando la barra è verticale"), Category("DorteVel")]
        public Image ImmaginePulsanteVerticale
        {
            get
            {
                return this.immaginePulsanteVerticale;
            }
            set
            {
                // Stored always, shown only for a Left or Right bar with the custom flag on.
                this.immaginePulsanteVerticale = value;
                if (this.pulsanteConColorePersonalizzato && ((Dock == DockStyle.Left) || (Dock == DockStyle.Right)))
                {
                    this.picPulsante.BackgroundImage = value;
                }
            }
        }
        private Image immaginePulsanteOrizzontale;
        private Image immaginePulsanteVerticale;
        [Category("DorteVel"), Description("Dimensione del pulsante")]
        public int DimensionePulsante
        {
            get
            {
                // The button's length along the bar: its width for a Top or Bottom bar, its height
                // otherwise; 40 is reported before the button exists.
                if (this.picPulsante != null)
                {
                    if ((this.Dock == DockStyle.Top) || (this.Dock == DockStyle.Bottom))
                    {
                        return this.picPulsante.Width;
                    }
                    return this.picPulsante.Height;
                }
                return 40;
            }
            set
            {
                if (this.picPulsante != null)
                {
                    // Same axis rule as the getter; the value is dropped while the button does not
                    // exist yet.
                    if ((this.Dock == DockStyle.Top) || (this.Dock == DockStyle.Bottom))
                    {
                        this.picPulsante.Width = value;
                    }
                    else
                    {
                        this.picPulsante.Height = value;
                    }
                }
            }
        }
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // The colour becomes the mouse-leave colour as well; the button follows it only
                // when it has no custom colour.
                this.coloreStandard = value;
                if (!this.pulsanteConColorePersonalizzato)
                {
                    this.picPulsante.BackColor = this.coloreStandard;
                }
                base.BackColor = this.coloreStandard;
            }
        }
        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                // The length is read before the dock changes because the getter picks width or
                // height by the current dock. For example, a Top bar with a 40-wide button moved
                // to Left gets a 40-high button.
                int dimensionePulsante = this.DimensionePulsante;
                base.Dock = value;
                this.DimensionePulsante = dimensionePulsante;
                // With a custom button, the background switches to the image stored for the new
                // orientation; every dock other than Top and Bottom uses the vertical image.
                if (this.picPulsante != null && this.pulsanteConColorePersonalizzato)
                {
                    if ((Dock == DockStyle.Top) || (Dock == DockStyle.Bottom))
                    {
                        this.picPulsante.BackgroundImage = this.immaginePulsanteOrizzontale;
                    }
                    else
                    {
                        this.picPulsante.BackgroundImage = this.ImmaginePulsanteVerticale;
                    }
                }
            }
        }
        [Category("DorteVel"), Description("Valore che indica se il controllo è chiuso")]
        public bool Chiuso
        {
            get
            {
                // Closed means SplitPosition is exactly 0, which the MinSize of 0 set in the
                // constructor allows.
                return base.SplitPosition == 0;
            }
            set
            {
                if (value)
                {
                    // Only a non-zero position is remembered, so closing twice keeps the earlier
                    // size instead of storing 0.
                    if (base.SplitPosition > 0) this.dimensione = base.SplitPosition;
                    base.SplitPosition = 0;
                }
                else
                {
                    // Opening always jumps to dimensione, even if the splitter is already open at
                    // another position.
                    base.SplitPosition = this.dimensione;
                }
            }
        }
        public AsSplitter()
        {
            // InitializeComponent must run first because it creates picPulsante, which the
            // following lines and most properties use.
            this.InitializeComponent();
            this.picPulsante.BringToFront();
            this.Controls.Add(this.picPulsante);
            // A MinSize of 0 lets SplitPosition reach 0, the closed state.
            base.MinSize = 0;
            this.coloreStandard = this.BackColor;
            base.SplitterMoved += new SplitterEventHandler(this.AsSplitter_SplitterMoved);
            // Seeds change detection with the starting state so the first SplitterMoved fires
            // OnStatoChange only on a real change.
            this.statoPrecedenteChiuso = this.Chiuso;
            // The 40-pixel length goes on the axis matching the current Dock; the Dock setter
            // carries it to the other axis if the dock changes later.
            if ((Dock == DockStyle.Top) || (Dock == DockStyle.Bottom))
            {
                this.picPulsante.Width = 40;
            }
            else
            {
                this.picPulsante.Height = 40;
            }
        }
        /// <summary>
        /// Creates the button and two image lists of 16 and 8 pixels loaded from the class
        /// resources. It wires the button's click and hover events plus the bar's own mouse and
        /// resize events. The button's location and its size across the bar are replaced by
        /// PosizionaPulsante.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ResourceManager manager = new ResourceManager(typeof(AsSplitter));
            this.picPulsante = new PictureBox();
            this.imlSplitter16 = new ImageList(this.components);
            this.imlSplitter8 = new ImageList(this.components);
            this.picPulsante.BackColor = Color.FromArgb(180, 187, 191);
            this.picPulsante.Cursor = Cursors.Hand;
            this.picPulsante.Location = new Point(17, 17);
            this.picPulsante.Name = "picPulsante";
            this.picPulsante.Size = new Size(24, 16);
            this.picPulsante.SizeMode = PictureBoxSizeMode.CenterImage;
            this.picPulsante.TabIndex = 21;
            this.picPulsante.TabStop = false;
            this.picPulsante.Click += new EventHandler(this.picPulsante_Click);
            this.picPulsante.MouseEnter += new EventHandler(this.picPulsante_MouseEnter);
            this.picPulsante.MouseHover += new EventHandler(this.picPulsante_MouseHover);
            this.picPulsante.MouseLeave += new EventHandler(this.picPulsante_MouseLeave);
            this.imlSplitter16.ImageSize = new Size(16, 16);
            this.imlSplitter16.ImageStream = (ImageListStreamer)manager.GetObject("imlSplitter16.ImageStream");
            this.imlSplitter16.TransparentColor = Color.Transparent;
            this.imlSplitter8.ImageSize = new Size(8, 8);
            this.imlSplitter8.ImageStream = (ImageListStreamer)manager.GetObject("imlSplitter8.ImageStream");
            this.imlSplitter8.TransparentColor = Color.Transparent;
            this.MouseEnter += new EventHandler(this.AsSplitter_MouseEnter);
            this.MouseLeave += new EventHandler(this.AsSplitter_MouseLeave);
            this.Resize += new EventHandler(this.AsSplitter_Resize);
        }
        private void AsSplitter_Resize(object sender, EventArgs e)
        {
            this.PosizionaPulsante();
        }
        private void AsSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Re-centring comes first, then the size is recorded, then the states are compared.
            // dimensione is not overwritten when a move ends at 0, so a drag to closed still
            // reopens to the last open size.
            this.PosizionaPulsante();
            if (base.SplitPosition > 0)
            {
                this.dimensione = base.SplitPosition;
            }
            // Example: a drag from 120 to 0 makes Chiuso true against a previous false, so
            // OnStatoChange fires with true; a drag from 120 to 150 fires nothing.
            if ((this.Chiuso != this.statoPrecedenteChiuso) && (this.OnStatoChange != null))
            {
                this.OnStatoChange(this, new AsSplitterStatoChangeEventArgs(this.Chiuso));
            }
            this.statoPrecedenteChiuso = this.Chiuso;
            this.Invalidate();
        }
        private void PosizionaPulsante()
        {
            // Only the four edge docks move the button; with Fill or None it stays put, but its
            // image is still reset.
            switch (Dock)
            {
                case DockStyle.Left:
                case DockStyle.Right:
                    this.PosizionaCentroVerticale();
                    break;
                case DockStyle.Top:
                case DockStyle.Bottom:
                    this.PosizionaCentroOrizzontale();
                    break;
            }
            this.PulsanteMouseFuori();
        }
        private void PosizionaCentroOrizzontale()
        {
            this.picPulsante.Top = 0;
            // Centres the button along the bar and stretches it across the bar's thickness; a
            // 300-wide bar with a 40-wide button gets Left 130.
            this.picPulsante.Left = (this.Width - this.picPulsante.Width) / 2;
            this.picPulsante.Height = this.Height;
        }
        private void PosizionaCentroVerticale()
        {
            // A 200-high bar with a 40-high button gets Top 80.
            this.picPulsante.Top = (this.Height - this.picPulsante.Height) / 2;
            this.picPulsante.Left = 0;
            this.picPulsante.Width = this.Width;
        }
        private void picPulsante_Click(object sender, EventArgs e)
        {
            // Mirrors Chiuso: at 0 it restores dimensione, otherwise it saves the current position
            // and closes.
            if (!(base.SplitPosition > 0))
            {
                base.SplitPosition = this.dimensione;
            }
            else
            {
                this.dimensione = base.SplitPosition;
                base.SplitPosition = 0;
            }
        }
        private void AsSplitter_MouseEnter(object sender, EventArgs e)
        {
            // The bar always takes the hover colour; the button follows only when it has no custom
            // colour.
            base.BackColor = this.coloreMouseSopra;
            if (!this.pulsanteConColorePersonalizzato)
            {
                this.picPulsante.BackColor = this.coloreMouseSopra;
            }
        }
        private void AsSplitter_MouseLeave(object sender, EventArgs e)
        {
            base.BackColor = this.coloreStandard;
            if (!this.pulsanteConColorePersonalizzato)
            {
                this.picPulsante.BackColor = this.coloreStandard;
            }
        }
        private void picPulsante_MouseEnter(object sender, EventArgs e)
        {
            // Entering the button also sets the bar to the hover colour, so both stay highlighted
            // together; with a custom colour only the image changes.
            this.PulsanteMouseSopra();
            if (!this.pulsanteConColorePersonalizzato)
            {
                base.BackColor = this.coloreMouseSopra;
                this.picPulsante.BackColor = this.coloreMouseSopra;
            }
        }
        private void picPulsante_MouseHover(object sender, EventArgs e)
        {
            this.PulsanteMouseSopra();
            if (!this.pulsanteConColorePersonalizzato)
            {
                base.BackColor = this.coloreMouseSopra;
                this.picPulsante.BackColor = this.coloreMouseSopra;
            }
        }
        private void picPulsante_MouseLeave(object sender, EventArgs e)
        {
            // Restores the non-hover image and, without a custom colour, the standard colour on
            // both the bar and the button.
            this.PulsanteMouseFuori();
            if (!this.pulsanteConColorePersonalizzato)
            {
                base.BackColor = this.coloreStandard;
                this.picPulsante.BackColor = this.coloreStandard;
            }
        }
        private void PulsanteMouseSopra()
        {
            // Hover images use even indices. Bars at least 16 pixels in both directions use the
            // 16-pixel list, and thinner bars use the 8-pixel list with the same indices. When
            // open, Left, Right, Top and Bottom map to 4, 6, 0 and 2. When closed, Left swaps with
            // Right and Top swaps with Bottom, so a closed Left bar shows 6. Fill or None leaves
            // the image unchanged.
            if ((this.Width >= 16) && (this.Height >= 16))
            {
                if (base.SplitPosition > 0)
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
            else if (base.SplitPosition > 0)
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
        private void PulsanteMouseFuori()
        {
            // Non-hover images are the odd index right after the matching hover one: an open Left,
            // Right, Top or Bottom bar uses 5, 7, 1 or 3. Closing swaps the pairs as in
            // PulsanteMouseSopra.
            if ((this.Width >= 16) && (this.Height >= 16))
            {
                if (base.SplitPosition > 0)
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
            else if (base.SplitPosition > 0)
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
        /// <summary>
        /// Handler shape for OnStatoChange; the args carry the state after the move.
        /// </summary>
        public delegate void StatoChange(object sender, AsSplitterStatoChangeEventArgs e);
    }
    /// <summary>
    /// Immutable event data holding the Chiuso value captured when the event was raised.
    /// </summary>
    public class AsSplitterStatoChangeEventArgs : EventArgs
    {
        private bool chiuso;
        public AsSplitterStatoChangeEventArgs(bool Chiuso)
        {
            this.chiuso = Chiuso;
        }

        public bool Chiuso
        {
            get { return this.chiuso; }
        }
    }
}
