#region
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Windows.Forms;
using MivaLor;
using Lanbevex.VaStd.Properties;
#endregion
namespace Lanbevex.VaStd
{
    /// <summary>
    /// Pictures box che ha la possiblità di visualizzare Immagini in formato Raster,
    /// è possibile utilizzare degli strumenti per interagire con l’immagine in essa visualizzata
    /// </summary>
    public class irdImageBox : UserControl
    {
        #region ImageLoad
        /// <summary>
        /// Rappresenta il metodo che gestirà l'evento ImageLoad di irdPictureBox.
        /// Tipo evento che succede quando viene caricata un immagine.
        /// </summary>
        public delegate void ImageLoadEventHandler(object sender, EventArgs e);

        private ImageLoadEventHandler ImageLoadEvent;

        /// <summary>
        /// Tipo evento che succede quando viene caricata un immagine.
        /// </summary>
        public event ImageLoadEventHandler ImageLoad
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { ImageLoadEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { ImageLoadEvent -= value; }
        }
        #endregion
        #region ImageChanged
        /// <summary>
        /// Rappresenta il metodo che gestirà l'evento ImageChanged di irdPictureBox.
        /// Tipo evento che succede quando viene modificata un immagine.
        /// </summary>
        public delegate void ImageChangedEventHandler(object sender, EventArgs e);

        private ImageChangedEventHandler ImageChangedEvent;

        /// <summary>
        /// Tipo evento che succede quando viene modificata un immagine.
        /// </summary>
        public event ImageChangedEventHandler ImageChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { ImageChangedEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { ImageChangedEvent -= value; }
        }
        #endregion
        #region ImageUndo
        /// <summary>
        /// Rappresenta il metodo che gestirà l'evento ImageUndo di irdPictureBox.
        /// Tipo evento che succede quando viene annullata una modifica da un immagine.
        /// </summary>
        public delegate void ImageUndoEventHandler(object sender, EventArgs e);

        private ImageUndoEventHandler ImageUndoEvent;

        /// <summary>
        /// Tipo evento che succede quando viene annullata la modifica di un immagine.
        /// </summary>
        public event ImageUndoEventHandler ImageUndo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { ImageUndoEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { ImageUndoEvent -= value; }
        }
        #endregion
        #region ImageRedo
        /// <summary>
        /// Rappresenta il metodo che gestirà l'evento ImageRedo di irdPictureBox.
        /// Tipo evento che succede quando viene ripetuta la modifica di un immagine.
        /// </summary>
        public delegate void ImageRedoEventHandler(object sender, EventArgs e);

        private ImageRedoEventHandler ImageRedoEvent;

        /// <summary>
        /// Tipo evento che succede quando viene ripetuta la modifica di un immagine.
        /// </summary>
        public event ImageRedoEventHandler ImageRedo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { ImageRedoEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { ImageRedoEvent -= value; }
        }
        #endregion
        #region StatoStrumentoChanged
        /// <summary>
        /// Rappresenta il metodo che gestirà l'evento StatoStrumentoChanged di irdPictureBox.
        /// Tipo evento che succede quando cambia lo stato dullo strumento attivo.
        /// </summary>
        public delegate void StatoStrumentoChangedEventHandler(object sender, StatoStrumentoChangedEventArgs e);

        private StatoStrumentoChangedEventHandler StatoStrumentoChangedEvent;

        /// <summary>
        /// Tipo evento che succede quando cambia lo stato dullo strumento attivo.
        /// </summary>
        public event StatoStrumentoChangedEventHandler StatoStrumentoChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { StatoStrumentoChangedEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { StatoStrumentoChangedEvent -= value; }
        }

        #endregion
        #region ImageMouseMove
        /// <summary>
        /// Rappresenta il metodo che gestirà l'evento ImageMouseMove di irdPictureBox.
        /// Tipo evento che succede quando il mouse si muove su un immagine.
        /// </summary>
        public delegate void ImageMouseMoveEventHandler(object sender, MouseEventArgs e);

        private ImageMouseMoveEventHandler ImageMouseMoveEvent;

        /// <summary>
        /// Tipo evento che succede quando il mouse si muove su un immagine.
        /// </summary>
        public event ImageMouseMoveEventHandler ImageMouseMove
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { ImageMouseMoveEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { ImageMouseMoveEvent -= value; }
        }

        #endregion
        #region AdvancedStep
        public delegate void AdvancedStepEventHandler(object sender, AdvancedStepEventArgs e);

        private AdvancedStepEventHandler AdvancedStepEvent;

        public event AdvancedStepEventHandler AdvancedStep
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { AdvancedStepEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { AdvancedStepEvent -= value; }
        }
        #endregion
        #region AdvancedCompleted

        public delegate void AdvancedCompletedEventHandler(object sender, EventArgs e);

        private AdvancedCompletedEventHandler AdvancedCompletedEvent;

        public event AdvancedCompletedEventHandler AdvancedCompleted
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { AdvancedCompletedEvent += value; }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { AdvancedCompletedEvent -= value; }
        }
        #endregion

        private float zoom = 100;
        private irdBitmap ImmagineVisualizzata;
        private Matrix mTras;
        private irdPictureBoxStrumenti strumentoAttivo;
        private irdPictureBoxStatiStrumento statoStrumento;
        private Point puntoPrimo = new Point(-1, -1);
        private Point puntoSecondo = new Point(-1, -1);
        private object oggettoStrumento;
        private PictureBox picImmagine;
        private Cursor CursoreStrumentoAttivo;

        /// <summary>
        /// Pictures box che ha la possibilità di visualizzare Immagini in formato Raster,
        /// è possibile utilizzare degli strumenti per interagire con l’immagine in essa visualizzata
        /// </summary>
        public irdImageBox()
        {
            InitializeComponent();
            AutoScroll = true;

            mTras = new Matrix();
            mTras.Reset();

            // The same MouseMove is handled twice: once for the tool logic and once to forward the
            // ImageMouseMove event.
            picImmagine.Paint += pnlImmagine_Paint;
            picImmagine.MouseDown += pnlImmagine_MouseDown;
            picImmagine.MouseUp += pnlImmagine_MouseUp;
            picImmagine.MouseMove += pnlImmagine_MouseMove;


            ImmagineVisualizzata = new irdBitmap();
            ImmagineVisualizzata.ImageLoad += ImmagineVisualizzata_ImageLoad;
            ImmagineVisualizzata.ImageChanged += ImmagineVisualizzata_ImageChanged;
            ImmagineVisualizzata.ImageUndo += ImmagineVisualizzata_ImageUndo;
            ImmagineVisualizzata.ImageRedo += ImmagineVisualizzata_ImageRedo;
            picImmagine.MouseMove += picImmagine_MouseMove;

            // The counter events are static-looking subscriptions on clsPipelineCounter, and the
            // control forwards them as its own AdvancedStep and AdvancedCompleted events.
            clsPipelineCounter.AdvancedStep +=
                new clsPipelineCounter.AdvancedStepEventHandler(clsPipelineCounter_AdvancedStep);
            clsPipelineCounter.AdvancedCompleted +=
                new clsPipelineCounter.AdvancedCompletedEventHandler(clsPipelineCounter_AdvancedCompleted);
        }

        protected override void Dispose(bool disposing)
        {
            // The counter's events are static, so they would keep a disposed box alive.
            clsPipelineCounter.AdvancedStep -= clsPipelineCounter_AdvancedStep;
            clsPipelineCounter.AdvancedCompleted -= clsPipelineCounter_AdvancedCompleted;
            base.Dispose(disposing);
        }

        private void ImmagineVisualizzata_ImageRedo(object sender, EventArgs e)
        {
            OnImageRedo(sender, e);
        }

        private void ImmagineVisualizzata_ImageUndo(object sender, EventArgs e)
        {
            OnImageUndo(sender, e);
        }

        private void picImmagine_MouseMove(object sender, MouseEventArgs e)
        {
            OnImageMouseMove(sender, e);
        }


        private void ImmagineVisualizzata_ImageLoad(object sender, EventArgs e)
        {
            OnImageLoad();
        }

        private void ImmagineVisualizzata_ImageChanged(object sender, EventArgs e)
        {
            OnImageChanged();
        }
        /// <summary>
        /// Ritorna l’instanza della classe IrdBitmap rappresentante l’immagine visualizzata.
        /// </summary>
        public irdBitmap IrdBitmap
        {
            get { return ImmagineVisualizzata; }
        }
        /// <summary>
        /// Ritorna direttamente l’immagine visualizzata.
        /// </summary>
        public Image ViewedImage
        {
            get { return ImmagineVisualizzata.Bitmap; }
        }

        /// <summary>
        /// Ritorna l’oggetto SizeF che contiene le dimensioni, espresse in punti,
        /// dell’immagine caricata.
        /// </summary>
        public SizeF DimensioniImmagine
        {
            get { return ImmagineVisualizzata.Bitmap.PhysicalDimension; }
        }

        /// <summary>
        /// Il valore espresso in percentuale dello zoom dell’immagine.
        /// </summary>
        public float Zoom
        {
            get { return zoom; }
            set
            {
                // The matrix is scaled by the ratio of the new zoom to the current one, so it
                // stays cumulative; setting Zoom to its own value (as many callers do) scales by 1
                // and only resizes the picture box. A zero value makes this ratio infinite or NaN
                // and the next change divides by zero.
                mTras.Scale(value / zoom, value / zoom);
                zoom = value;
                if (ImmagineVisualizzata != null)
                {
                    // The picture box is sized to the image at the current zoom so AutoScroll
                    // shows scroll bars; for example a 800x600 image at 150% gives a 1200x900 box.
                    picImmagine.Width = (int)(ImmagineVisualizzata.Width * zoom / 100F);
                    picImmagine.Height = (int)(ImmagineVisualizzata.Height * zoom / 100F);
                }
                picImmagine.Invalidate();
            }
        }

        /// <summary>
        /// Il numero di elementi contenuti nello stack Undo.
        /// </summary>
        public int StackAnnullaCount
        {
            get { return ImmagineVisualizzata.StackAnnullaCount; }
        }

        /// <summary>
        /// Il numero di elementi contenuti nello stack Redo.
        /// </summary>
        public int StackRipetiCount
        {
            get { return ImmagineVisualizzata.StackRipetiCount; }
        }

        /// <summary>
        /// Frase identificativa dell’operazione per annullare.
        /// </summary>
        public string StackAnnullaText
        {
            get { return ImmagineVisualizzata.StackAnnullaText; }
        }

        /// <summary>
        /// Frase identificativa dell’operazione per ripetere.
        /// </summary>
        public string StackRipetiText
        {
            get { return ImmagineVisualizzata.StackRipetiText; }
        }

        /// <summary>
        /// Ritorna la dimensione dell’immagine.
        /// </summary>
        public Size ImageSize
        {
            get { return ImmagineVisualizzata.Dimensione; }
        }

        /// <summary>
        /// Lo strumento attivo.
        /// </summary>
        public irdPictureBoxStrumenti StrumentoAttivo
        {
            get { return strumentoAttivo; }
        }

        /// <summary>
        /// Lo stato dello strumento attivo.
        /// </summary>
        public irdPictureBoxStatiStrumento StatoStrumento
        {
            get { return statoStrumento; }
        }

        /// <summary>
        /// Punto primo dello strumento in uso.
        /// </summary>
        public Point PuntoPrimo
        {
            get { return puntoPrimo; }
        }

        /// <summary>
        /// Punto secondo dello strumento in uso.
        /// </summary>
        public Point PuntoSecondo
        {
            get { return puntoSecondo; }
        }

        /// <summary>
        /// Calcola lo zoom in modo che l'immagine stia all'interno del controllo.
        /// </summary>
        public float ZoomAdatta()
        {
            // The side that fills the control first decides the zoom; for example a 400x300
            // control and a 1600x800 image give ratios 1.33 and 2, so the width decides and zoom
            // is 25.
            var v_zoom = 100F;
            var cAspectRatio = (float) Width/(float) Height;
            var imAspectRatio = (float) ImmagineVisualizzata.Width/(float) ImmagineVisualizzata.Height;
            
            if (cAspectRatio >= imAspectRatio)
            {
                v_zoom = 100F*Height/ImmagineVisualizzata.Height;
            }
            else
            {
                v_zoom = 100F*Width/ImmagineVisualizzata.Width;
            }
            Zoom = v_zoom;
            return v_zoom;
        }

        /// <summary>
        /// Permette di sganciare l'immagine visualizzata dall'oggetto così da
        /// poterla manipolare senza dover aspettare l'aggiornamento del controllo.
        /// </summary>
        public void RilasciaImmagine()
        {
            // Removing the bitmap makes ImpostaImmagine size the picture box to the control again,
            // and listeners are told both that the image changed and that a new one is loaded.
            ImmagineVisualizzata.Bitmap = null;
            Zoom = zoom;
            OnImageChanged();
            OnImageLoad();
            picImmagine.Invalidate();
            Invalidate();
        }


        /// <summary>
        /// Aggiorna la visualizzazione
        /// </summary>
        public new void Invalidate()
        {
            ImpostaImmagine();
            base.Invalidate();
        }
        /// <summary>
        /// Aggiorna la dimensione del controllo.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // OnResize can run during disposal, when the picture box must not be touched.
            if (!Disposing && !IsDisposed)
            {
                ImpostaImmagine();
            }
            base.OnResize(e);
            base.Invalidate();
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.picImmagine = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picImmagine)).BeginInit();
            this.SuspendLayout();
            // 
            // picImmagine
            // 
            this.picImmagine.BackColor = System.Drawing.Color.White;
            this.picImmagine.BackgroundImage = global::Lanbevex.VaStd.Properties.Resources.Logo_Lanbevex_Guardare_oltre;
            this.picImmagine.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picImmagine.Location = new System.Drawing.Point(0, 0);
            this.picImmagine.Name = "picImmagine";
            this.picImmagine.Size = new System.Drawing.Size(246, 210);
            this.picImmagine.TabIndex = 0;
            this.picImmagine.TabStop = false;
            // 
            // irdImageBox
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.picImmagine);
            this.DoubleBuffered = true;
            this.Name = "irdImageBox";
            this.Size = new System.Drawing.Size(246, 210);
            this.Load += new System.EventHandler(this.irdImageBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picImmagine)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Metodo che verifica che l'immagine sia settata,
        /// in caso contrario aggiorna la dimensione dell'immagine
        /// </summary>
        private void ImpostaImmagine()
        {
            // With an image the picture box keeps the size set by Zoom; without one it fills the
            // control so the centred background logo shows.
            if (ImmagineVisualizzata != null &&
                ImmagineVisualizzata.Bitmap != null && !Disposing)
            {
                picImmagine.SizeMode = PictureBoxSizeMode.Normal;
            }
            else
            {
                picImmagine.Size = Size;
            }
            picImmagine.Invalidate();
        }

        /// <summary>
        /// Apre un'immagine raster.
        /// </summary>
        public void ApriRaster()
        {
            ImmagineVisualizzata.Apri();
            // After loading, the zoom is applied again so the picture box matches the new image
            // size while the zoom percentage is kept.
            Zoom = zoom;
            picImmagine.Invalidate();
            Invalidate();
        }
        /// <summary>
        /// Apre il file associato alla funzione
        /// </summary>
        /// <param name="FilePathName">	
        /// Ubicazione e nome del file (ad esempio "c:\images\test1.jpg").
        ///</param>
        public void ApriRaster(string FilePathName)
        {
            ImmagineVisualizzata.Apri(FilePathName);
            Zoom = zoom;
            picImmagine.Invalidate();
            Invalidate();
        }
        /// <summary>
        ///	Apre un file specifico in un Stream specifico.
        /// </summary>
        /// <param name="str">
        /// Un oggetto Stream contenente i dati della grafica dal caricare.
        /// </param>
        /// <param name="FilePathName">		
        ///	Ubicazione e nome del file già nello stream specificato dal parametro str.
        ///</param>
        public void ApriRaster(Stream str, string FilePathName)
        {
            ImmagineVisualizzata.Apri(str, FilePathName);
            Zoom = zoom;
            picImmagine.Invalidate();
            Invalidate();
        }

        /// <summary>
        /// Salva l'immagine attualmente visualizzata con il nome specificato in precedenza.
        /// </summary>
        public void SalvaRaster()
        {
            if (IrdBitmap != null)
            {
                IrdBitmap.Salva();
            }
        }

        #region Maschera

        /// <summary>
        /// The selection and its eight handles are drawn only after the first click, once the tool
        /// has moved past the Avviato state.
        /// </summary>
        private void VisualizzaMaschera(Graphics g)
        {
            if ((strumentoAttivo == irdPictureBoxStrumenti.Maschera) &&
                (statoStrumento > irdPictureBoxStatiStrumento.Avviato))
            {
                // A 50% hatch of white and black keeps the outline visible on both light and dark
                // images.
                using (Brush b = new HatchBrush(HatchStyle.Percent50, Color.White, Color.Black))
                using (Pen tratteggio = new Pen(b, 1))
                    g.DrawRectangle(tratteggio, RettangoloDaEstremi(puntoPrimo, puntoSecondo));
                g.DrawRectangle(Pens.Black, ManigliaNO(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.DrawRectangle(Pens.Black, ManigliaN(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.DrawRectangle(Pens.Black, ManigliaNE(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.DrawRectangle(Pens.Black, ManigliaE(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.DrawRectangle(Pens.Black, ManigliaSE(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.DrawRectangle(Pens.Black, ManigliaS(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.DrawRectangle(Pens.Black, ManigliaSO(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.DrawRectangle(Pens.Black, ManigliaO(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaNO(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaN(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaNE(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaE(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaSE(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaS(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaSO(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
                g.FillRectangle(Brushes.White, ManigliaO(RettangoloDaEstremi(puntoPrimo, puntoSecondo)));
            }
        }

        /// <summary>
        /// Attiva Maschera.
        /// </summary>
        public void AvviaMaschera()
        {
            statoStrumento = irdPictureBoxStatiStrumento.Avviato;
            strumentoAttivo = irdPictureBoxStrumenti.Maschera;
            Cursor = new Cursor(GetType(), "Maschera.cur");
            CursoreStrumentoAttivo = Cursor;
            picImmagine.Invalidate();
            OnStatoStrumentoChanged();
        }
        /// <summary>
        /// Attiva strumento preleva colore.
        /// </summary>
        public void AvviaPrelevaColore()
        {
            statoStrumento = irdPictureBoxStatiStrumento.Avviato;
            strumentoAttivo = irdPictureBoxStrumenti.PrelevaColore;
            Cursor = new Cursor(GetType(), "ScegliColore.cur");
            CursoreStrumentoAttivo = Cursor;
            picImmagine.Invalidate();
            OnStatoStrumentoChanged();
        }
        /// <summary>
        /// Attiva ellisse.
        /// </summary>
        public void AvviaEllisse()
        {
            statoStrumento = irdPictureBoxStatiStrumento.Avviato;
            strumentoAttivo = irdPictureBoxStrumenti.Ellisse;
            oggettoStrumento = new irdOggettoEllisse();
            Cursor = new Cursor(GetType(), "Maschera.cur");
            CursoreStrumentoAttivo = Cursor;
            picImmagine.Invalidate();
            OnStatoStrumentoChanged();
        }
        /// <summary>
        /// Attiva strumento ellisse con parametri
        /// </summary>
        /// <param name="Width">Larghezza dell’ellisse.</param>
        /// <param name="Height">Altezza dell’ellisse.</param>
        /// <param name="ForeColor">
        /// Il colore <code>Color</code> dei bordi dell’ellisse.
        ///</param>
        /// <param name="FillColor">
        /// Il colore <code>Color</code> di riempimento dell’ellisse.
        ///</param>
        public void AvviaEllisse(int Width, int Height, Color ForeColor, Color FillColor)
        {
            AvviaEllisse(Width, Height, ForeColor, FillColor, 255);
        }
        /// <summary>
        /// Attiva strumento ellisse con parametri
        /// </summary>
        /// <param name="Width">Larghezza dell’ellisse.</param>
        /// <param name="Height">Altezza dell’ellisse.</param>
        /// <param name="ForeColor">
        /// Il colore <code>Color</code> dei bordi dell’ellisse.
        ///</param>
        /// <param name="FillColor">
        /// Il colore <code>Color</code> di riempimento dell’ellisse.
        ///</param>
        /// <param name="Alpha">
        /// Valore in Byte della trasparenza dell’elissoide [0-255]
        ///</param>
        public void AvviaEllisse(int Width, int Height, Color ForeColor, Color FillColor, byte Alpha)
        {
            AvviaEllisse(Width, Height, ForeColor, FillColor, Alpha, "");
        }
        /// <summary>
        /// Attiva strumento ellisse con parametri
        /// </summary>
        /// <param name="Width">Larghezza dell’ellisse.</param>
        /// <param name="Height">Altezza dell’ellisse.</param>
        /// <param name="ForeColor">
        /// Il colore <code>Color</code> dei bordi dell’ellisse.
        ///</param>
        /// <param name="FillColor">
        /// Il colore <code>Color</code> di riempimento dell’ellisse.
        ///</param>
        /// <param name="Alpha">
        /// Valore in Byte della trasparenza dell’elissoide [0-255]
        ///</param>
        /// <param name="Nome">Nome dell’oggetto</param>
        public void AvviaEllisse(int Width, int Height, Color ForeColor, Color FillColor, byte Alpha, string Nome)
        {
            statoStrumento = irdPictureBoxStatiStrumento.Avviato;
            strumentoAttivo = irdPictureBoxStrumenti.Ellisse;
            oggettoStrumento = new irdOggettoEllisse(Width, Height, ForeColor, FillColor, Alpha, Nome);
            Cursor = new Cursor(GetType(), "Maschera.cur");
            CursoreStrumentoAttivo = Cursor;
            picImmagine.Invalidate();
            OnStatoStrumentoChanged();
        }

        /// <summary>
        /// Ferma lo strumento attivo
        /// </summary>
        public void FermaStrumento()
        {
            statoStrumento = irdPictureBoxStatiStrumento.Fermo;
            strumentoAttivo = irdPictureBoxStrumenti.Nessuno;
            picImmagine.Invalidate();
            Cursor = Cursors.Default;
            CursoreStrumentoAttivo = Cursor;
            OnStatoStrumentoChanged();
        }

        /// <summary>
        /// Builds a normalised rectangle whatever order the two points were taken in, so dragging
        /// up or left still yields a positive width and height.
        /// </summary>
        private Rectangle RettangoloDaEstremi(Point p1, Point p2)
        {
            return Rectangle.FromLTRB(
                (p1.X < p2.X ? p1.X : p2.X),
                (p1.Y < p2.Y ? p1.Y : p2.Y),
                (p1.X > p2.X ? p1.X : p2.X),
                (p1.Y > p2.Y ? p1.Y : p2.Y));
        }

        /// <summary>
        /// Each handle is a 6x6 square centred on a corner or edge midpoint of the rectangle; for
        /// example a corner at (10,10) gives the square from (7,7) to (13,13).
        /// </summary>
        private Rectangle ManigliaNO(Rectangle r)
        {
            var p = 3;
            return new Rectangle(r.Left - p, r.Top - p, p * 2, p * 2);
        }

        private Rectangle ManigliaN(Rectangle r)
        {
            var p = 3;
            return new Rectangle((r.Left + r.Right) / 2 - p, r.Top - p, p * 2, p * 2);
        }

        private Rectangle ManigliaNE(Rectangle r)
        {
            var p = 3;
            return new Rectangle(r.Right - p, r.Top - p, p * 2, p * 2);
        }

        private Rectangle ManigliaE(Rectangle r)
        {
            var p = 3;
            return new Rectangle(r.Right - p, (r.Top + r.Bottom) / 2 - p, p * 2, p * 2);
        }

        private Rectangle ManigliaSE(Rectangle r)
        {
            var p = 3;
            return new Rectangle(r.Right - p, r.Bottom - p, p * 2, p * 2);
        }

        private Rectangle ManigliaS(Rectangle r)
        {
            var p = 3;
            return new Rectangle((r.Left + r.Right) / 2 - p, r.Bottom - p, p * 2, p * 2);
        }

        private Rectangle ManigliaSO(Rectangle r)
        {
            var p = 3;
            return new Rectangle(r.Left - p, r.Bottom - p, p * 2, p * 2);
        }

        private Rectangle ManigliaO(Rectangle r)
        {
            var p = 3;
            return new Rectangle(r.Left - p, (r.Top + r.Bottom) / 2 - p, p * 2, p * 2);
        }

        private bool PuntoInterno(Rectangle r, Point p)
        {
            // The mouse point is converted to image coordinates before the test, because handle
            // rectangles are built from puntoPrimo/puntoSecondo, which are stored in image pixels;
            // the test includes both edges.
            if ((p.X*100/zoom >= r.Left) && (p.X*100/zoom <= r.Right) &&
                (p.Y*100/zoom >= r.Top) && (p.Y*100/zoom <= r.Bottom))
            {
                return true;
            }
            return false;
        }

        private void pnlImmagine_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The zoom matrix is applied before drawing, so the image and the selection are drawn
            // in image coordinates and scaled together.
            g.Transform = mTras;
            if (ImmagineVisualizzata != null && ImmagineVisualizzata.Bitmap != null)
            {
                g.DrawImage(ImmagineVisualizzata.Bitmap,
                            new Rectangle(0, 0, ImmagineVisualizzata.Width, ImmagineVisualizzata.Height));
            }
            VisualizzaMaschera(e.Graphics);
        }

        private void pnlImmagine_MouseDown(object sender, MouseEventArgs e)
        {
            // Each handle fixes the opposite corner or edge as puntoPrimo so that the drag moves
            // only the grabbed side; the order of checks decides which handle wins where handles
            // overlap on a very small rectangle.
            Rectangle r = RettangoloDaEstremi(puntoPrimo, puntoSecondo);
            if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                (PuntoInterno(ManigliaNO(r), e.Location)))
            {
                // Dragging the north-west corner keeps the south-east corner fixed; puntoSecondo
                // is then replaced by the mouse position on move and release.
                puntoPrimo = new Point(r.Right, r.Bottom);
                statoStrumento = irdPictureBoxStatiStrumento.Trascinamento;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                     (PuntoInterno(ManigliaN(r), e.Location)))
            {
                // For the north edge both points are reset so that X stays at the full width and
                // only puntoSecondo.Y follows the mouse in ModificaY.
                puntoPrimo = new Point(r.Right, r.Bottom);
                puntoSecondo = new Point(r.Left, r.Top);
                statoStrumento = irdPictureBoxStatiStrumento.ModificaY;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                     (PuntoInterno(ManigliaNE(r), e.Location)))
            {
                puntoPrimo = new Point(r.Left, r.Bottom);
                statoStrumento = irdPictureBoxStatiStrumento.Trascinamento;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                     (PuntoInterno(ManigliaE(r), e.Location)))
            {
                // For the east edge only puntoSecondo.X follows the mouse in ModificaX, so the
                // rectangle keeps its full height.
                puntoPrimo = new Point(r.Left, r.Top);
                puntoSecondo = new Point(r.Right, r.Bottom);
                statoStrumento = irdPictureBoxStatiStrumento.ModificaX;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                     (PuntoInterno(ManigliaSE(r), e.Location)))
            {
                puntoPrimo = new Point(r.Left, r.Top);
                statoStrumento = irdPictureBoxStatiStrumento.Trascinamento;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                     (PuntoInterno(ManigliaS(r), e.Location)))
            {
                puntoPrimo = new Point(r.Left, r.Top);
                puntoSecondo = new Point(r.Right, r.Bottom);
                statoStrumento = irdPictureBoxStatiStrumento.ModificaY;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                     (PuntoInterno(ManigliaSO(r), e.Location)))
            {
                puntoPrimo = new Point(r.Right, r.Top);
                statoStrumento = irdPictureBoxStatiStrumento.Trascinamento;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Completo) &&
                     (PuntoInterno(ManigliaO(r), e.Location)))
            {
                puntoPrimo = new Point(r.Right, r.Top);
                puntoSecondo = new Point(r.Left, r.Bottom);
                statoStrumento = irdPictureBoxStatiStrumento.ModificaX;
            }
            else if ((statoStrumento == irdPictureBoxStatiStrumento.Avviato) ||
                     (statoStrumento == irdPictureBoxStatiStrumento.Completo))
            {
                // Mouse positions arrive in screen pixels of the scaled picture box; multiplying
                // by 100 and dividing by Zoom turns them into image pixels, for example X 300 at
                // 150% becomes 200.
                puntoPrimo = new Point((int) (e.X*100/Zoom), (int) (e.Y*100/Zoom));
                statoStrumento = irdPictureBoxStatiStrumento.Trascinamento;
                OnStatoStrumentoChanged();
            }
        }

        private void pnlImmagine_MouseUp(object sender, MouseEventArgs e)
        {
            // Each release completes the shape and draws it into the bitmap through
            // AggiungiOggetto, so resizing a finished ellipse draws a new one rather than moving
            // the old.
            if (statoStrumento == irdPictureBoxStatiStrumento.Trascinamento)
            {
                puntoSecondo = new Point((int) (e.X*100/Zoom), (int) (e.Y*100/Zoom));
                statoStrumento = irdPictureBoxStatiStrumento.Completo;
                AggiungiOggetto();
                OnStatoStrumentoChanged();
            }
            else if (statoStrumento == irdPictureBoxStatiStrumento.ModificaY)
            {
                puntoSecondo = new Point(puntoSecondo.X, (int) (e.Y*100/Zoom));
                statoStrumento = irdPictureBoxStatiStrumento.Completo;
                AggiungiOggetto();
                OnStatoStrumentoChanged();
            }
            else if (statoStrumento == irdPictureBoxStatiStrumento.ModificaX)
            {
                puntoSecondo = new Point((int) (e.X*100/Zoom), puntoSecondo.Y);
                statoStrumento = irdPictureBoxStatiStrumento.Completo;
                AggiungiOggetto();
                OnStatoStrumentoChanged();
            }
        }

        private void pnlImmagine_MouseMove(object sender, MouseEventArgs e)
        {
            // While dragging only puntoSecondo changes; Invalidate(false) repaints the picture box
            // without its children so the outline follows the mouse.
            if (statoStrumento == irdPictureBoxStatiStrumento.Trascinamento)
            {
                puntoSecondo = new Point((int) (e.X*100/Zoom), (int) (e.Y*100/Zoom));
                picImmagine.Invalidate(false);
            }
            else if (statoStrumento == irdPictureBoxStatiStrumento.ModificaY)
            {
                puntoSecondo = new Point(puntoSecondo.X, (int) (e.Y*100/Zoom));
                picImmagine.Invalidate(false);
            }
            else if (statoStrumento == irdPictureBoxStatiStrumento.ModificaX)
            {
                puntoSecondo = new Point((int) (e.X*100/Zoom), puntoSecondo.Y);
                picImmagine.Invalidate(false);
            }
            else if (statoStrumento == irdPictureBoxStatiStrumento.Completo)
            {
                CursoreModifica(e.Location);
            }
        }

        private void CursoreModifica(Point posizioneMouse)
        {
            // Corner handles are tested before edge handles, matching the priority in the
            // mouse-down handler.
            Rectangle r = RettangoloDaEstremi(puntoPrimo, puntoSecondo);
            if (PuntoInterno(ManigliaNO(r), posizioneMouse) ||
                PuntoInterno(ManigliaSE(r), posizioneMouse))
            {
                Cursor = Cursors.SizeNWSE;
            }
            else if (PuntoInterno(ManigliaNE(r), posizioneMouse) ||
                     PuntoInterno(ManigliaSO(r), posizioneMouse))
            {
                Cursor = Cursors.SizeNESW;
            }
            else if (PuntoInterno(ManigliaE(r), posizioneMouse) ||
                     PuntoInterno(ManigliaO(r), posizioneMouse))
            {
                Cursor = Cursors.SizeWE;
            }
            else if (PuntoInterno(ManigliaN(r), posizioneMouse) ||
                     PuntoInterno(ManigliaS(r), posizioneMouse))
            {
                Cursor = Cursors.SizeNS;
            }
            else
            {
                // Outside the handles the cursor goes back to the one chosen when the tool was
                // started.
                Cursor = CursoreStrumentoAttivo;
            }
        }

        /// <summary>
        /// Only the ellipse tool leaves something in the image; other tools only keep the
        /// selection.
        /// </summary>
        private void AggiungiOggetto()
        {
            switch (strumentoAttivo)
            {
                case irdPictureBoxStrumenti.Ellisse:
                {
                    var e = (irdOggettoEllisse) oggettoStrumento;
                    if (e.Nome != "")
                    {
                        // The undo snapshot is taken before drawing, so Annulla restores the image
                        // without the ellipse; the ellipse name, when given, becomes the undo
                        // text.
                        ImmagineVisualizzata.ImmagineLifoAdd(e.Nome);
                    }
                    else
                    {
                        ImmagineVisualizzata.ImmagineLifoAdd("Aggiungi ellisse");
                    }

                    Graphics g = Graphics.FromImage(ImmagineVisualizzata.Bitmap);
                    // An ellipse with no fixed size takes the dragged rectangle, and each drag its
                    // own; a fixed-size one is centred on the release point, for example 40x20
                    // released at (100,50) is placed at (80,40).
                    bool trascinata = e.Width == 0 || e.Height == 0;
                    if (trascinata)
                    {
                        Rectangle r = RettangoloDaEstremi(puntoPrimo, puntoSecondo);
                        e.X = r.X;
                        e.Y = r.Y;
                        e.Width = r.Width;
                        e.Height = r.Height;
                    }
                    else
                    {
                        e.X = puntoSecondo.X - e.Width/2;
                        e.Y = puntoSecondo.Y - e.Height/2;
                    }
                    ((irdOggettoEllisse) oggettoStrumento).Disegna(g);
                    g.Dispose();
                    if (trascinata) e.Width = e.Height = 0;
                    picImmagine.Invalidate();
                    break;
                }
            }
        }
        #endregion

        protected override void OnScroll(ScrollEventArgs se)
        {
            picImmagine.Invalidate();
            base.OnScroll(se);
        }

        /// <summary>
        /// Ritaglia l'immagine all'interno del rettangolo delimitato in precedenza.
        /// </summary>
        public void Ritaglia()
        {
            if (statoStrumento == irdPictureBoxStatiStrumento.Completo)
            {
                ImmagineVisualizzata.Ritaglia(RettangoloDaEstremi(puntoPrimo, puntoSecondo));
                // Cropping changes the image size, so the zoom is reapplied; the selection is then
                // cleared by stopping the tool state.
                Zoom = zoom;
                statoStrumento = irdPictureBoxStatiStrumento.Fermo;
                OnStatoStrumentoChanged();
                Invalidate();
            }
        }

        /// <summary>
        /// Ridimensiona l'immagine alla larghezza e all'altezza specificate.
        /// </summary>
        public void Ridimensiona(uint Width, uint Height)
        {
            ImmagineVisualizzata.Ridimensiona(Width, Height);
            Invalidate();
            Zoom = zoom;
        }


        /// <summary>
        /// Modifica la luminosità dell'immagine visualizzata.
        ///</summary>
        public void Luminosita(int valore)
        {
            ImmagineVisualizzata.Luminosita(valore);
            picImmagine.Invalidate();
        }

        /// <summary>
        /// Modifica il contrasto dell'immagine visualizzata.
        /// </summary>
        /// <param name="valore">
        /// assume valori superiori a 127 (che fanno aumentare il contrasto)
        /// ed inferiori a 127 (per diminuirlo).
        /// </param>
        public void Contrasto(int valore)
        {
            ImmagineVisualizzata.Contrasto(valore);
            picImmagine.Invalidate();
        }

        /// <summary>
        /// Modifica il contrasto dell'immagine visualizzata.
        /// </summary>
        /// <param name="valore">
        /// assume valori superiori a 127 (che fanno aumentare il contrasto)
        /// ed inferiori a 127 (per diminuirlo).
        /// </param>
        public void Contrasto(int valore, int soglia)
        {
            ImmagineVisualizzata.Contrasto(valore, soglia);
            picImmagine.Invalidate();
        }

        /// <summary>
        /// Modifica il contrasto dell'immagine visualizzata con una soglia per ogni canale.
        /// </summary>
        /// <param name="sogliaR">Soglia semicolore Red [0__255]</param>
        /// <param name="sogliaG">Soglia semicolore Green [0__255]</param>
        /// <param name="sogliaB">Soglia semicolore Blue [0__255]</param>
        public void Contrasto(int valore, int sogliaR, int sogliaG, int sogliaB)
        {
            ImmagineVisualizzata.Contrasto(valore, sogliaR, sogliaG, sogliaB);
            picImmagine.Invalidate();
        }

        /// <summary>
        /// Converte in bianco e nero l'immagine visualizzata secondo le soglie indicate.
        /// </summary>
        /// <param name="sogliaR">Soglia semicolore Red [0__255]</param>
        /// <param name="sogliaG">Soglia semicolore Green [0__255]</param>
        /// <param name="sogliaB">Soglia semicolore Blue [0__255]</param>
        public void BiancoNero(int sogliaR, int sogliaG, int sogliaB)
        {
            ImmagineVisualizzata.BiancoNero(sogliaR, sogliaG, sogliaB);
            picImmagine.Invalidate();
        }

        /// <summary>
        /// Scala di grigio l'immagine visualizzata.
        /// </summary>
        public void ScalaDiGrigi()
        {
            // DoEvents lets the wait cursor appear before the long filter blocks the UI thread.
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            ImmagineVisualizzata.FiltroScalaDiGrigi();
            picImmagine.Invalidate();
            Cursor = Cursors.Default;
        }

        public Color GetColor(Point p)
        {
            // The point must be in image coordinates and inside the bitmap, otherwise GetPixel
            // throws.
            return ImmagineVisualizzata.Bitmap.GetPixel(p.X, p.Y);
        }

        public void EdgeDetectionQuick()
        {
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            ImmagineVisualizzata.EdgeDetectionQuick();
            picImmagine.Invalidate();
            Cursor = Cursors.Default;
        }

        public void EdgeDetectionDifference()
        {
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            ImmagineVisualizzata.EdgeDetectionDifference();
            picImmagine.Invalidate();
            Cursor = Cursors.Default;
        }

        public void EdgeDetectionDifference2(byte Soglia)
        {
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            ImmagineVisualizzata.EdgeDetectionDifference2(Soglia);
            picImmagine.Invalidate();
            Cursor = Cursors.Default;
        }

        public void TrasformataHough()
        {
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            ImmagineVisualizzata.TrasformataHough();
            picImmagine.Invalidate();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rotation swaps width and height, so the zoom is reapplied to size the picture box.
        /// </summary>
        public void RuotaSensoOrario()
        {
            ImmagineVisualizzata.RuotaSensoOrario();
            Zoom = zoom;
            OnImageChanged();
            picImmagine.Invalidate();
        }

        public void RuotaSensoAntiorario()
        {
            ImmagineVisualizzata.RuotaSensoAntiorario();
            Zoom = zoom;
            OnImageChanged();
            picImmagine.Invalidate();
        }

        public void CapovolgiOrizzontalmente()
        {
            ImmagineVisualizzata.CapovolgiOrizzontalmente();
            OnImageChanged();
            picImmagine.Invalidate();
        }

        public void CapovolgiVerticalmente()
        {
            ImmagineVisualizzata.CapovolgiVerticalmente();
            OnImageChanged();
            picImmagine.Invalidate();
        }

        /// <summary>
        /// Annulla l'ultima operazione eseguita.
        /// </summary>
        public void Annulla()
        {
            ImmagineVisualizzata.Annulla();
            // Undo and redo can restore an image of a different size, so the zoom is reapplied.
            Zoom = zoom;
            picImmagine.Invalidate();
            Invalidate();
        }

        /// <summary>
        /// Ripete l'ultima operazione annullata.
        /// </summary>
        public void Ripeti()
        {
            ImmagineVisualizzata.Ripeti();
            Zoom = zoom;
            picImmagine.Invalidate();
            Invalidate();
        }

        /// <summary>
        /// Se l'immagine è binaria, ne conta il numero di pixel connessi.
        /// </summary>
        /// <returns>Il numero di componenti connesse individuate.</returns>
        public uint ObjCounter()
        {
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // The counter may change the displayed image, hence the repaint and the change
            // notification.
            uint uRetValue = ImmagineVisualizzata.ObjCounter();
            picImmagine.Invalidate();
            Invalidate();
            OnImageChanged();
            Cursor = Cursors.Default;
            return uRetValue;
        }
        #region versioni Protected delle funzioni
        /// <summary>
        /// Informa gli ascoltatori che l’immagine è stata modificata.
        /// </summary>
        protected void OnImageChanged()
        {
            // All events are raised with a null sender, except mouse move, undo and redo, which
            // forward the original sender.
            if (ImageChangedEvent != null)
            {
                ImageChangedEvent(null, new EventArgs());
            }
        }

        /// <summary>
        /// Informa gli ascoltatori che è stata caricata un'immagine.
        /// </summary>
        protected void OnImageLoad()
        {
            if (ImageLoadEvent != null)
            {
                ImageLoadEvent(null, new EventArgs());
            }
        }

        /// <summary>
        /// Informa gli ascoltatori nel movimento del mouse all’interno dell'immagine.
        /// </summary>
        /// <param name="sender">Rappresenta il mittente che ha generato l’evento.</param>
        /// <param name="e">Eventuali argomenti dell’evento.</param>
        protected void OnImageMouseMove(object sender, MouseEventArgs e)
        {
            if (ImageMouseMoveEvent != null)
            {
                ImageMouseMoveEvent(sender, e);
            }
        }

        /// <summary>
        /// Informa gli ascoltatori che lo strumento e cambiato di stato.
        /// </summary>
        protected void OnStatoStrumentoChanged()
        {
            if (StatoStrumentoChangedEvent != null)
            {
                StatoStrumentoChangedEvent(null, new StatoStrumentoChangedEventArgs(statoStrumento));
            }
        }

        /// <summary>
        /// Informa gli ascoltatori quando lo strumento Undo Funziona.
        /// </summary>
        /// <param name="sender">Rappresenta il mittente che ha generato l’evento.</param>
        /// <param name="e">Eventuali argomenti dell’evento.</param>
        protected void OnImageUndo(object sender, EventArgs e)
        {
            if (ImageUndoEvent != null)
            {
                ImageUndoEvent(sender, e);
            }
        }

        /// <summary>
        /// Informa gli ascoltatori quando lo strumento Redo Funziona.
        /// </summary>
        /// <param name="sender">Rappresenta il mittente che ha generato l’evento.</param>
        /// <param name="e">Eventuali argomenti dell’evento.</param>
        protected void OnImageRedo(object sender, EventArgs e)
        {
            if (ImageRedoEvent != null)
            {
                ImageRedoEvent(sender, e);
            }
        }

        #endregion
        private void irdImageBox_Load(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void clsPipelineCounter_AdvancedCompleted(object sender, EventArgs e)
        {
            OnAdvancedCompleted();
        }

        private void clsPipelineCounter_AdvancedStep(object sender, AdvancedStepEventArgs e)
        {
            OnAdvancedStep(e.PercentualeAvanzamento);
        }

        #region Private

        protected void OnAdvancedStep(uint PercentualeAvanzamento)
        {
            if (AdvancedStepEvent != null)
            {
                AdvancedStepEvent(null, new AdvancedStepEventArgs(PercentualeAvanzamento));
            }
        }

        protected void OnAdvancedCompleted()
        {
            if (AdvancedCompletedEvent != null)
            {
                AdvancedCompletedEvent(null, new EventArgs());
            }
        }
        #endregion
    }
}
