using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Classe che presenta tutte le caratteristiche di un presentatore automazione
    /// per i bitmap. Le funzioni sono quelle per gestire la casse che contiene
    /// l'immagine su un PictureBox o su un AsPictureBox.
    /// </summary>
	public class irdBitmap
	{
        /// <summary>
        /// Evento di scatenamento cambiamento immagine.
        /// </summary>
        public delegate void ImageChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Eveto di scatenamento caricamento immagine; Viene
        /// normalmente utilizzato per ridimensionare l'immagine.
        /// </summary>
        public delegate void ImageLoadEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Evento di scatenamento annulla immagine.
        /// </summary>
        public delegate void ImageUndoEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Evento di scatenamento ripristina immagine.
        /// </summary>
        public delegate void ImageRedoEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Evento di scatenamento caricamento immagine; Viene
        /// normalmente utilizzato per ridimensionare l'immagine.
        /// </summary>
        public event ImageLoadEventHandler ImageLoad = null;
        /// <summary>
        /// Evento di scatenamento cambiamento immagine.
        /// </summary>
        public event ImageChangedEventHandler ImageChanged = null;
        /// <summary>
        /// Evento di scatenamento annulla immagine.
        /// </summary>
        public event ImageUndoEventHandler ImageUndo = null;
        /// <summary>
        /// Evento di scatenamento ripristina immagine.
        /// </summary>
        public event ImageRedoEventHandler ImageRedo = null;
        private Bitmap bmpImmagineOriginale;
        private Bitmap bmpImmagineCorrente;
        private System.Exception eccezione;
        private string filePath = "";
        private string fileName = "";
        private string fileExtension = "";
        private DateTime dtOraCrea = DateTime.Now;
        /// <summary>
        /// 10 is only the initial capacity of the Stack; the history can grow past it without
        /// limit.
        /// </summary>
        private Stack lifoImmaginiAnnulla = new Stack(10);
        private Stack lifoImmaginiRipeti = new Stack(10);
        private string tipoModifica = "";

        /// <summary>
        /// Costruttore
        /// </summary>
        public irdBitmap()
        {
        }

        /// <summary>
        /// Set/Get dell'immagine in elaborazione.
        /// </summary>
        public Bitmap Bitmap
        {
            set
            {
                // A clone is kept as the original only when the value is not null. Setting null
                // clears the current image but leaves the previous original in place. The current
                // image is the caller's own instance, not a copy.
                if (value != null) this.bmpImmagineOriginale = (Bitmap)value.Clone();
                this.bmpImmagineCorrente = value;
            }
            get
            {
                return this.bmpImmagineCorrente; 
            }
        }

        /// <summary>
        /// Get per immagine originale
        /// </summary>
        public Bitmap BitmapOriginale
        {
            get
            {
                return this.bmpImmagineOriginale;
            }
        }

        /// <summary>
        /// Get per larghezza immagine
        /// </summary>
        public int Width
        {
            get
            {
                if (this.bmpImmagineCorrente == null) return 0;
                return this.bmpImmagineCorrente.Width;
            }
        }

        /// <summary>
        /// Get per altezza immagine
        /// </summary>
        public int Height
        {
            get
            {
                if (this.bmpImmagineCorrente == null) return 0;
                return this.bmpImmagineCorrente.Height;
            }
        }

        /// <summary>
        /// Get sull'ultima eccezione
        /// </summary>
        public System.Exception Eccezione
        {
            get
            {
                return this.eccezione;
            }
        }

        /// <summary>
        /// Get per dimensione dell'immagine corrente
        /// </summary>
        public Size Dimensione
        {
            get
            {
                // Unlike Width and Height, this has no check for null, so it needs an image to be
                // loaded.
                return this.bmpImmagineCorrente.Size;
            }
        }

        /// <summary>
        /// Get per numero di annulla eseguibili
        /// </summary>
        public int StackAnnullaCount
        {
            get
            {
                return this.lifoImmaginiAnnulla.Count;
            }
        }

        /// <summary>
        /// Get per numero di ripeti eseguibili
        /// </summary>
        public int StackRipetiCount
        {
            get
            {
                return this.lifoImmaginiRipeti.Count;
            }
        }

        /// <summary>
        /// Get per venire incontro al tooltiptext del pulsante annulla
        /// </summary>
        public string StackAnnullaText
        {
            get
            {
                try
                {
                    // Peek throws on an empty stack; the catch turns that into an empty tooltip
                    // text.
                    return ((irdModifica)this.lifoImmaginiAnnulla.Peek()).Tipo;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Get per venire incontro al tooltiptext del pulsante ripeti
        /// </summary>
        public string StackRipetiText
        {
            get
            {
                try
                {
                    return ((irdModifica)this.lifoImmaginiRipeti.Peek()).Tipo;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Memorizza l'immagine prima della modifica e aggiunge
        /// la descrizione della modifica stessa, per poi provvedere
        /// ad annullare o ripetere la modifica stessa
        /// </summary>
        /// <param name="TipoModifica">Descrizione della modifica</param>
        public void ImmagineLifoAdd(string TipoModifica)
        {
            this.tipoModifica = TipoModifica;
            // A clone is pushed, so later in-place edits to the current image do not change the
            // saved step.
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            OnImageChanged();
        }

        /// <summary>
        /// Get per il nome del file.
        /// </summary>
        public string FileName
        {
            get
            {
                return fileName;
            }
        }

        /// <summary>
        /// Get per il percorso del file.
        /// </summary>
        public string FilePath
        {
            get
            {
                return filePath;
            }
        }

        /// <summary>
        /// Get per l'estensione del file.
        /// </summary>
        public string FileExtension
        {
            get
            {
                return fileExtension;
            }
        }

        /// <summary>
        /// Get per la data di creazione del file.
        /// </summary>
        public DateTime DtOraCreazione
        {
            get
            {
                return dtOraCrea;
            }
        }

        /// <summary>
        /// Ripristina l'immagine originale.
        /// </summary>
        /// <returns>
        /// True = Ripristino avvenuto con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool RipristinaImmagineOriginale()
        {
            this.tipoModifica = "Reimposta originale";
            // The undo entry is pushed before the try, so an entry is added even when the restore
            // then fails.
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                this.bmpImmagineCorrente = (Bitmap)this.bmpImmagineOriginale.Clone();
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Ruota l'immagine corrente in senso orario.
        /// </summary>
        /// <returns>
        /// True = Ruotazione avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool RuotaSensoOrario()
        {
            this.tipoModifica = "Ruota in senso orario";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                // RotateFlip works in place, which is why the undo entry must be a clone taken
                // first.
                this.bmpImmagineCorrente.RotateFlip(RotateFlipType.Rotate90FlipNone);
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Ruota l'immagine corrente in senso antiorario.
        /// </summary>
        /// <returns>
        /// True = Ruotazione avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool RuotaSensoAntiorario()
        {
            this.tipoModifica = "Ruota in senso antiorario";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                this.bmpImmagineCorrente.RotateFlip(RotateFlipType.Rotate270FlipNone);
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Capovolge l'immagine corrente orizzontalmente.
        /// </summary>
        /// <returns>
        /// True = Capovolgimento avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool CapovolgiOrizzontalmente()
        {
            this.tipoModifica = "Capovolgi orizzontalmente";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                // libgdiplus leaves a bitmap drawn through Graphics as it was when it is flipped
                // in place, so the flip is made on a clone.
                Bitmap bmpCapovolta = (Bitmap)this.bmpImmagineCorrente.Clone();
                bmpCapovolta.RotateFlip(RotateFlipType.RotateNoneFlipX);
                this.bmpImmagineCorrente = bmpCapovolta;
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Capovolge l'immagine corrente verticalmente.
        /// </summary>
        /// <returns>
        /// True = Capovolgimento avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool CapovolgiVerticalmente()
        {
            this.tipoModifica = "Capovolgi verticalmente";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                // A 180° turn combined with a horizontal flip gives a vertical flip.
                Bitmap bmpCapovolta = (Bitmap)this.bmpImmagineCorrente.Clone();
                bmpCapovolta.RotateFlip(RotateFlipType.Rotate180FlipX);
                this.bmpImmagineCorrente = bmpCapovolta;
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Modifica l'immagine corrente trasformandola in scala di grigi.
        /// </summary>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool FiltroScalaDiGrigi()
        {
            this.tipoModifica = "Filtro scala di grigi";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                // Each row sends one input channel (R, G, B) to the same weight in all three
                // outputs, so every pixel becomes the gray value 0.3R + 0.59G + 0.11B.
                float[][] m = new float[][]{
                    new float[]{0.3f, 0.30f, 0.30f, 0.0f, 0.0f},
					new float[]{0.59f, 0.59f, 0.59f, 0f, 0f},
					new float[]{0.11f, 0.11f, 0.11f, 0f, 0f},
					new float[]{0.0f,0.0f,0.0f,1,0.0f,0.0f},
					new float[]{0.0f,0.0f,0.0f,0.0f,1,0.0f},
					new float[]{0.0f,0.0f,0.0f,0.0f,0.0f,1}
                };
                System.Drawing.Imaging.ColorMatrix cm = new System.Drawing.Imaging.ColorMatrix(m);
                System.Drawing.Imaging.ImageAttributes attrs = new System.Drawing.Imaging.ImageAttributes();
                attrs.SetColorMatrix(cm);

                // The image is drawn onto itself through the color matrix, so the pixels are
                // replaced in place.
                Graphics g = Graphics.FromImage(this.bmpImmagineCorrente);
                g.DrawImage(this.bmpImmagineCorrente,
                     new Rectangle(0, 0, this.Width, this.Height),
                     0, 0,
                     this.Width, this.Height,
                     GraphicsUnit.Pixel, attrs);
                g.Dispose();
                OnImageChanged();
                return true;
            }
            catch (Exception ex)
            {
                this.eccezione = ex;
                return false;
            }
        }

        /// <summary>
        /// Modifica l'immagine corrente regolandone la luminosità.
        /// </summary>
        /// <param name="valore">Variazione lineare della luminosità a partire da zero.</param>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public unsafe bool Luminosita(int valore)
        {
            this.tipoModifica = "Luminosità";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                // The range checks run after the undo entry has been pushed, so a rejected value
                // still leaves an entry on the undo stack.
                if (valore < -255) return false;
                if (valore > 255) return false;
                Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
                // The bits are locked as 24bpp, so each pixel is three bytes in B, G, R order.
                // Each row is followed by padding up to Stride.
                System.Drawing.Imaging.BitmapData dati =
                    this.bmpImmagineCorrente.LockBits(r,
                       ImageLockMode.ReadWrite,
                       PixelFormat.Format24bppRgb);
                int stride = dati.Stride;
                System.IntPtr prsl0 = dati.Scan0;
                int px = 0;
                byte* ptr = (byte*)prsl0;
                // This is the padding at the end of each row. For a width of 10 pixels, a row
                // holds 30 bytes of data; with a Stride of 32, the offset is 2.
                int offset = stride - this.Width * 3;
                int w = this.Width * 3;
                int hh, ww;
                for (hh = 0; hh < this.Height; hh++)
                {
                    // Every byte is shifted, so B, G and R all get the same change. For example,
                    // with valore 10 a value of 250 becomes 260, which is clipped to 255.
                    for (ww = 0; ww < w; ww++)
                    {
                        px = *ptr + valore;
                        if (px < 0) px = 0;
                        if (px > 255) px = 255;
                        *ptr = (byte)px;
                        ptr++;
                    }
                    ptr += offset;
                }
                this.bmpImmagineCorrente.UnlockBits(dati);
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Modifica l'immagine corrente regolandone il contrasto.
        /// </summary>
        /// <param name="valore">Variazione lineare del contrasto a partire da zero.</param>
        /// <param name="sogliaR">Soglia rispetto alla componente R dell'immagine.</param>
        /// <param name="sogliaG">Soglia rispetto alla componente G dell'immagine.</param>
        /// <param name="sogliaB">Soglia rispetto alla componente B dell'immagine.</param>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public unsafe bool Contrasto(
            int valore,
            int sogliaR,
            int sogliaG,
            int sogliaB)
        {
            this.tipoModifica = "Contrasto";
            this.lifoImmaginiAnnulla.Push(
                    new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                if (valore < -100) return false;
                if (valore > +100) return false;
                if (sogliaR < 0) return false;
                if (sogliaR > 255) return false;
                if (sogliaG < 0) return false;
                if (sogliaG > 255) return false;
                if (sogliaB < 0) return false;
                if (sogliaB > 255) return false;
                double sR = (double)sogliaR / 255.0;
                double sG = (double)sogliaG / 255.0;
                double sB = (double)sogliaB / 255.0;
                double pixel = 0.0;
                // The contrast factor is squared. For example, valore 50 gives (150/100)^2 = 2.25,
                // valore -100 gives 0, and valore 0 gives 1, which leaves the image unchanged.
                double contrasto = (100.0 + (int)valore) / 100.0;
                contrasto *= contrasto;
                int blu = 0;
                int verde = 0;
                int rosso = 0;
                Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
                System.Drawing.Imaging.BitmapData dati =
                    this.bmpImmagineCorrente.LockBits(r,
                       ImageLockMode.ReadWrite,
                       PixelFormat.Format24bppRgb);
                int stride = dati.Stride;
                System.IntPtr prsl0 = dati.Scan0;
                byte* ptr = (byte*)prsl0;
                int offset = stride - this.Width * 3;
                int w = this.Width;
                int hh, ww;
                for (hh = 0; hh < this.Height; hh++)
                {
                    for (ww = 0; ww < w; ww++)
                    {
                        rosso = *(ptr + 2);
                        verde = *(ptr + 1);
                        blu = *ptr;
                        // Each channel is stretched around its own threshold: (c/255 - s) * k + s,
                        // scaled back to 0..255. For example, red 200 with threshold 128 and k =
                        // 2.25 gives ((0.784 - 0.502) * 2.25 + 0.502) * 255 ≈ 290, which is
                        // clipped to 255.
                        pixel = (double)rosso / 255.0;
                        pixel -= sR;
                        pixel *= contrasto;
                        pixel += sR;
                        pixel *= 255.0;
                        if (pixel < 0) pixel = 0;
                        if (pixel > 255) pixel = 255;
                        *(ptr + 2) = (byte)pixel;
                        pixel = (double)verde / 255.0;
                        pixel -= sG;
                        pixel *= contrasto;
                        pixel += sG;
                        pixel *= 255.0;
                        if (pixel < 0) pixel = 0;
                        if (pixel > 255) pixel = 255;
                        *(ptr + 1) = (byte)pixel;
                        pixel = (double)blu / 255.0;
                        pixel -= sB;
                        pixel *= contrasto;
                        pixel += sB;
                        pixel *= 255.0;
                        if (pixel < 0) pixel = 0;
                        if (pixel > 255) pixel = 255;
                        *ptr = (byte)pixel;
                        ptr += 3;
                    }
                    ptr += offset;
                }
                this.bmpImmagineCorrente.UnlockBits(dati);
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Versione ridotta che crea lui in maniera automatica i valori delle soglie RGB.
        /// </summary>
        /// <param name="valore"></param>
        /// <param name="soglia"></param>
        /// <returns></returns>
        public bool Contrasto(int valore, int soglia)
        {
            return this.Contrasto(valore, soglia, soglia, soglia);
        }

        /// <summary>
        /// Versione ridotta che crea lei in maniera automatica i valori delle soglie RGB e della soglia (128).
        /// </summary>
        /// <param name="valore"></param>
        /// <returns></returns>
        public bool Contrasto(int valore)
        {
            return this.Contrasto(valore, 128);
        }

        /// <summary>
        /// Colora di nero e bianco l'immagine corrente, in base al confronto cui
        /// la soglia fornita in ingresso.
        /// </summary>
        /// <param name="sogliaR">Soglia rispetto alla componente R dell'immagine.</param>
        /// <param name="sogliaG">Soglia rispetto alla componente G dell'immagine.</param>
        /// <param name="sogliaB">Soglia rispetto alla componente B dell'immagine.</param>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public unsafe bool BiancoNero(int sogliaR, int sogliaG, int sogliaB)
        {
            this.tipoModifica = "Bianco e nero";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                if (sogliaR < 0) return false;
                if (sogliaR > 255) return false;
                if (sogliaG < 0) return false;
                if (sogliaG > 255) return false;
                if (sogliaB < 0) return false;
                if (sogliaB > 255) return false;
                int r;
                int g;
                int b;
                Rectangle a = new Rectangle(0, 0, this.Width, this.Height);
                System.Drawing.Imaging.BitmapData dati =
                    this.bmpImmagineCorrente.LockBits(a,
                       ImageLockMode.ReadWrite,
                       PixelFormat.Format24bppRgb);
                int stride = dati.Stride;
                System.IntPtr prsl0 = dati.Scan0;
                byte* ptr = (byte*)prsl0;
                int offset = stride - this.Width * 3;
                int w = this.Width;
                int hh, ww;
                for (hh = 0; hh < this.Height; hh++)
                {
                    for (ww = 0; ww < w; ww++)
                    {
                        b = *ptr;
                        g = *(ptr + 1);
                        r = *(ptr + 2);
                        // Only the sum of the channels is compared with the sum of the thresholds,
                        // not each channel on its own. For example, with all thresholds at 128 the
                        // limit is 384: a pixel (R200, G150, B40) sums to 390 and turns white, and
                        // a pixel summing to exactly 384 turns black.
                        if (r + g + b > sogliaR + sogliaG + sogliaB)
                        {
                            *(ptr) = +255;
                            *(ptr + 1) = +255;
                            *(ptr + 2) = +255;
                        }
                        else
                        {
                            *(ptr) = 0;
                            *(ptr + 1) = 0;
                            *(ptr + 2) = 0;
                        }
                        ptr += 3;
                    }
                    ptr += offset;
                }
                this.bmpImmagineCorrente.UnlockBits(dati);
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Ridimenzione l'immagine corrente fissando larghezza e altezza.
        /// </summary>
        /// <param name="Width">Larghezza in pixel.</param>
        /// <param name="Height">Altezza in pixel.</param>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool Ridimensiona(uint Width, uint Height)
        {
            this.tipoModifica = "Ridimensiona";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            // The resized image is a new Bitmap, so the undo entry still holds the old size.
            Bitmap scalata = new Bitmap((int)Width, (int)Height);
            Graphics gNuova = Graphics.FromImage(scalata);
            gNuova.InterpolationMode = InterpolationMode.HighQualityBilinear;
            gNuova.DrawImage(this.bmpImmagineCorrente, 0f, 0f, Width, Height);
            gNuova.Dispose();
            this.bmpImmagineCorrente = scalata;
            OnImageChanged();
            return true;
        }

        /// <summary>
        /// Versione che richiama internamente la funzione Ritaglia.
        /// </summary>
        /// <param name="Rettangolo">Rettangolo da ritagliare nell'area di immagine.</param>
        /// <returns></returns>
        public bool Ritaglia(Rectangle Rettangolo)
        {
            // Right and Bottom are exclusive, so Right - Left equals the rectangle's width.
            return this.Ritaglia(
                Rettangolo.Left,
                Rettangolo.Top,
                Rettangolo.Right,
                Rettangolo.Bottom);
        }

        /// <summary>
        /// Ritaglia l'immagine corrente tenendo conto del rettangolo fornito.
        /// </summary>
        /// <param name="Xmin">Punto sinistro del rettangolo, in coordinate dell'immagine.</param>
        /// <param name="Ymin">Punto superiore del rettangolo, in coordinate dell'immagine.</param>
        /// <param name="Xmax">Punto destro del rettangolo, in coordinate dell'immagine.</param>
        /// <param name="Ymax">Punto inferiore del rettangolo, in coordinate dell'immagine.</param>
        /// <returns></returns>
        public bool Ritaglia(int Xmin, int Ymin, int Xmax, int Ymax)
        {
            this.tipoModifica = "Ritaglia";
            this.lifoImmaginiAnnulla.Push(
                    new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                int w = Xmax - Xmin;
                int h = Ymax - Ymin;
                // Drawing the whole image at (-Xmin, -Ymin) leaves only the chosen area inside the
                // new bitmap.
                Bitmap immagineTagliata = new Bitmap(w, h);
                Graphics gNuova = Graphics.FromImage(immagineTagliata);
                gNuova.DrawImage(this.bmpImmagineCorrente, -Xmin, -Ymin,
                    this.bmpImmagineCorrente.Width, this.bmpImmagineCorrente.Height);
                gNuova.Dispose();
                this.bmpImmagineCorrente = immagineTagliata;
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Effettua un Edge Detection su l'immagine corrente.
        /// </summary>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public bool EdgeDetectionQuick()
        {
            this.tipoModifica = "Edge detection quick";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                // This is a 3x3 kernel of -1 on the top row, 0 in the middle and +1 on the bottom,
                // so it responds to changes in brightness from top to bottom.
                ConvMatrix m = new ConvMatrix();
                m.TopLeft = m.TopMid = m.TopRight = -1;
                m.MidLeft = m.Pixel = m.MidRight = 0;
                m.BottomLeft = m.BottomMid = m.BottomRight = 1;
                m.Offset = 127;
                BitmapFilter.Conv3x3(this.bmpImmagineCorrente, m);
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Effettua un Edge Detection su l'immagine corrente.
        /// </summary>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public unsafe bool EdgeDetectionDifference()
        {
            this.tipoModifica = "Edge detection difference";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                byte soglia = 0;
                Bitmap imgInizializzata = (Bitmap)this.bmpImmagineCorrente.Clone();
                System.Drawing.Imaging.BitmapData bmdOriginale = this.bmpImmagineCorrente.LockBits(
                   new Rectangle(0, 0, this.bmpImmagineCorrente.Width, this.bmpImmagineCorrente.Height),
                   ImageLockMode.ReadWrite,
                   PixelFormat.Format24bppRgb);
                System.Drawing.Imaging.BitmapData bmdInizializzata =
                    imgInizializzata.LockBits(
                       new Rectangle(0, 0, this.bmpImmagineCorrente.Width, this.bmpImmagineCorrente.Height),
                       ImageLockMode.ReadWrite,
                       PixelFormat.Format24bppRgb);
                int riga = bmdOriginale.Stride;
                System.IntPtr puntatoreOriginale = bmdOriginale.Scan0;
                System.IntPtr puntatoreInizializzata = bmdInizializzata.Scan0;
                byte* ptOriginale = (byte*)puntatoreOriginale;
                byte* ptInizializzata = (byte*)puntatoreInizializzata;
                int offset = riga - this.bmpImmagineCorrente.Width * 3;
                int w = this.bmpImmagineCorrente.Width * 3;
                int index2 = 0;
                int index = 0;
                // The pointers skip the first row and, at the start of each row, the first pixel.
                // This is because every pixel reads its neighbours one row and three bytes away.
                // The border pixels are left as they were.
                ptOriginale = ptOriginale + riga;
                ptInizializzata = ptInizializzata + riga;
                for (int h = 1; h < this.bmpImmagineCorrente.Height - 1; ++h)
                {
                    ptOriginale = ptOriginale + 3;
                    ptInizializzata = ptInizializzata + 3;
                    // This loop steps one byte at a time, so B, G and R are each compared with the
                    // same channel of their neighbours. The ±3 offsets land on the same channel of
                    // the next or previous pixel.
                    for (int i = 3; i < w - 3; ++i)
                    {
                        // The source is read from the clone and the result is written into the
                        // locked current image. This way, values already written never feed the
                        // neighbours of later pixels. The four differences pair opposite
                        // neighbours across the centre: both diagonals, vertical and horizontal.
                        // The largest one is kept.
                        index = System.Math.Abs(*((ptInizializzata - riga) + 3) - *((ptInizializzata + riga) - 3));
                        index2 = System.Math.Abs(*((ptInizializzata + riga) + 3) - *((ptInizializzata - riga) - 3));
                        if (index2 > index) index = index2;
                        index2 = System.Math.Abs((*(ptInizializzata - riga)) - ptInizializzata[riga]);
                        if (index2 > index) index = index2;
                        index2 = System.Math.Abs(*(ptInizializzata + 3) - *(ptInizializzata - 3));
                        if (index2 > index) index = index2;
                        // soglia is zero, so this test never changes index: a byte difference is
                        // never negative.
                        if (index < soglia) index = 0;
                        *ptOriginale = (byte)index;
                        ptOriginale = ptOriginale + 1;
                        ptInizializzata = ptInizializzata + 1;
                    }
                    // This skips the last pixel of the row and the stride padding, then the loop
                    // head skips the first pixel of the next row.
                    ptOriginale = ptOriginale + (3 + offset);
                    ptInizializzata = ptInizializzata + (3 + offset);
                }
                this.bmpImmagineCorrente.UnlockBits(bmdOriginale);
                imgInizializzata.UnlockBits(bmdInizializzata);
                imgInizializzata.Dispose();
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Effettua un Edge Detection su l'immagine corrente.
        /// </summary>
        /// <returns>
        /// True = Modifica avvenuta con successo.
        /// False = Si è verificato un errore.
        /// </returns>
        public unsafe bool EdgeDetectionDifference2(byte Soglia)
        {
            this.tipoModifica = "Edge detection difference 2";
            this.lifoImmaginiAnnulla.Push(
                new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            try
            {
                this.eccezione = null;
                Bitmap imgInizializzata = (Bitmap)this.bmpImmagineCorrente.Clone();
                System.Drawing.Imaging.BitmapData bmdOriginale = this.bmpImmagineCorrente.LockBits(
                   new Rectangle(0, 0, this.bmpImmagineCorrente.Width, this.bmpImmagineCorrente.Height),
                   ImageLockMode.ReadWrite,
                   PixelFormat.Format24bppRgb);
                System.Drawing.Imaging.BitmapData bmdInizializzata =
                    imgInizializzata.LockBits(
                       new Rectangle(0, 0, this.bmpImmagineCorrente.Width, this.bmpImmagineCorrente.Height),
                       ImageLockMode.ReadWrite,
                       PixelFormat.Format24bppRgb);
                int riga = bmdOriginale.Stride;
                System.IntPtr puntatoreOriginale = bmdOriginale.Scan0;
                System.IntPtr puntatoreInizializzata = bmdInizializzata.Scan0;
                byte* ptOriginale = (byte*)puntatoreOriginale;
                byte* ptInizializzata = (byte*)puntatoreInizializzata;
                int offset = riga - this.bmpImmagineCorrente.Width * 3;
                int w = this.bmpImmagineCorrente.Width * 3;
                int index2 = 0;
                int index = 0;
                ptOriginale = ptOriginale + riga;
                ptInizializzata = ptInizializzata + riga;
                for (int h = 1; h < this.bmpImmagineCorrente.Height - 1; ++h)
                {
                    ptOriginale = ptOriginale + 3;
                    ptInizializzata = ptInizializzata + 3;
                    // Unlike the per-byte version, this one steps a whole pixel at a time. Only
                    // the first byte of each pixel, the blue channel in 24bpp layout, is compared.
                    // The result is written to all three channels, so the output is pure black or
                    // white.
                    for (int i = 3; i < w - 3; i += 3)
                    {
                        index2 = System.Math.Abs(*((ptInizializzata - riga) + 3) - *((ptInizializzata + riga) - 3));
                        index = System.Math.Abs(*((ptInizializzata + riga) + 3) - *((ptInizializzata - riga) - 3));
                        if (index > index2) index2 = index;
                        index = System.Math.Abs((*(ptInizializzata - riga)) - ptInizializzata[riga]);
                        if (index > index2) index2 = index;
                        index = System.Math.Abs(*(ptInizializzata + 3) - *(ptInizializzata - 3));
                        if (index > index2) index2 = index;
                        // A difference equal to Soglia still counts as no edge. For example, with
                        // Soglia 30, a largest difference of 30 gives black and 31 gives white.
                        if (index2 <= Soglia) index2 = 0;
                        else
                            index2 = 255;
                        *ptOriginale = (byte)index2;
                        *(ptOriginale + 1) = (byte)index2;
                        *(ptOriginale + 2) = (byte)index2;
                        ptOriginale = ptOriginale + 3;
                        ptInizializzata = ptInizializzata + 3;
                    }
                    ptOriginale = ptOriginale + (3 + offset);
                    ptInizializzata = ptInizializzata + (3 + offset);
                }
                this.bmpImmagineCorrente.UnlockBits(bmdOriginale);
                imgInizializzata.UnlockBits(bmdInizializzata);
                imgInizializzata.Dispose();
                OnImageChanged();
                return true;
            }
            catch (System.Exception ecc)
            {
                this.eccezione = ecc;
                return false;
            }
        }

        /// <summary>
        /// Trasformata di Hough.
        /// </summary>
        public void TrasformataHough()
        {
            // The result is built on a clone of the current image, so its size and pixel format
            // match the current one; the clone is then cleared to black and every pixel is
            // rewritten from the accumulator. No undo entry is pushed and no change event is
            // raised here.
            Bitmap inizializzato = (Bitmap)this.bmpImmagineCorrente.Clone();
            // Half the diagonal, taken from the integer half-sizes. For a 640x480 image:
            // sqrt(320*320 + 240*240) = 400.
            double raggio_max =
                (System.Math.Sqrt((double)((this.bmpImmagineCorrente.Width / 2) * (this.bmpImmagineCorrente.Width / 2) +
                    (this.bmpImmagineCorrente.Height / 2) * (this.bmpImmagineCorrente.Height / 2))));
            // A full turn in radians (2π), spread over as many angle steps as the image has rows,
            // so theta is one row's share of the turn.
            double sweepa = 360.0 * System.Math.PI / 180.0;
            double theta = sweepa / this.bmpImmagineCorrente.Height;
            // The accumulator is twice the image size in each direction, but only indexes below
            // Width and Height are read back later.
            int[,] matrice = new int[this.bmpImmagineCorrente.Width * 2, this.bmpImmagineCorrente.Height * 2];
            int i, j, t;
            double r;
            int index;
            for (i = 0; i < this.bmpImmagineCorrente.Width; ++i)
            {
                for (j = 0; j < this.bmpImmagineCorrente.Height; ++j)
                {
                    // A pixel counts as an edge point only when its blue component is exactly 255.
                    // The row is mirrored (Height - j - 1), so j grows upward from the bottom row.
                    if (this.bmpImmagineCorrente.GetPixel(i, this.bmpImmagineCorrente.Height - j - 1).B == 255)
                    {
                        for (t = 0; t < this.bmpImmagineCorrente.Height; ++t)
                        {
                            r = (i - (this.bmpImmagineCorrente.Width / 2)) * System.Math.Cos(theta * t) +
                                (j - (this.bmpImmagineCorrente.Height / 2)) * System.Math.Sin(theta * t);
                            // The distance r is scaled from the range [-raggio_max, raggio_max] to
                            // column indexes. Negative results and results at or beyond Width are
                            // dropped by the test that follows.
                            index = (int)((r / raggio_max) * this.bmpImmagineCorrente.Width);
                            if (index >= 0 && index < this.bmpImmagineCorrente.Width) ++matrice[index, t];
                        }
                    }
                }
            }
            int max = 0;
            int ii, jj;
            for (ii = 0; ii < this.bmpImmagineCorrente.Width; ++ii)
            {
                for (jj = 0; jj < this.bmpImmagineCorrente.Height; ++jj)
                {
                    if (matrice[ii, jj] > max) max = matrice[ii, jj];
                }
            }
            Graphics grDati = Graphics.FromImage(inizializzato);
            grDati.Clear(System.Drawing.Color.Black);
            grDati.Dispose();
            int k, kk, g;
            for (k = 0; k < this.bmpImmagineCorrente.Width; ++k)
            {
                for (kk = 0; kk < this.bmpImmagineCorrente.Height; ++kk)
                {
                    g = 0;
                    // Accumulator values are scaled so that the largest becomes 255. When no point
                    // was counted, max stays zero and every pixel stays black, which avoids a
                    // division by zero.
                    if (max != 0) g = (int)(((double)(matrice[k, kk]) / (double)(max)) * 255);
                    inizializzato.SetPixel(k, kk, System.Drawing.Color.FromArgb(g, g, g));
                }
            }
            this.bmpImmagineCorrente = (Bitmap)inizializzato.Clone();
        }

        public void Apri(Stream str, string FilePathName)
        {
            // Image.FromStream needs its stream for the whole life of the image. So, before the
            // stream is closed, the picture is redrawn into a new Bitmap that no longer depends on
            // it. The new Bitmap uses the default 32bpp ARGB format, whatever the file's format
            // was. The stream is closed also when the file cannot be read.
            try
            {
                this.bmpImmagineCorrente = (Bitmap)Image.FromStream(str);
                Bitmap immagineApertaDefinitiva = new Bitmap(this.Width, this.Height);
                using (Graphics gCorrente = Graphics.FromImage(immagineApertaDefinitiva))
                    gCorrente.DrawImage(this.bmpImmagineCorrente, 0, 0, this.Width, this.Height);
                this.bmpImmagineCorrente = immagineApertaDefinitiva;
            }
            finally
            {
                str.Close();
            }
            // Copio nell'immagine originale l'immagine aperta.
            this.bmpImmagineOriginale = (Bitmap)this.bmpImmagineCorrente.Clone();
            if(FilePathName != "")
            {
                FileInfo fi = new FileInfo(FilePathName);
                // The file name is stored without its extension. The extension is kept apart, dot
                // included, for example "foto" and ".jpg".
                fileName = fi.Name.Substring(0, fi.Name.Length - fi.Extension.Length);
                fileExtension = fi.Extension;
                filePath = fi.Directory.FullName;
                dtOraCrea = fi.CreationTime;
            }
            else
            {
                fileName = "";
                fileExtension = "";
                filePath = "";
                dtOraCrea = DateTime.Now;
            }
            // OnImageLoad clears both the undo and the redo stacks, so loading a picture always
            // starts a new history.
            OnImageLoad();
            OnImageChanged();
            // This resize runs after the history has been cleared, so it becomes the first undo
            // entry of the new image.
            if(frmOpzioni.RidimensionaImmagine)
            {
                this.Ridimensiona(frmOpzioni.RidimensionaLarghezza,frmOpzioni.RidimensionaAltezza);
                OnImageChanged();
            }
        }

        public void Apri(string FilePathName)
        {
            this.Apri(File.OpenRead(FilePathName),FilePathName);
        }

        public void Apri()
        {

            fileName = "";
            filePath = "";
            fileExtension = "";
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "File bitmap (*.bmp)|*.bmp|" +
                "File jpeg (*.jpg)|*.jpg|" +
                "File tipo immagine|*.bmp;*.jpg;*.gif;*.png|" +
                "Tutti i file (*.*)|*.*";
            // FilterIndex counts from 1, so 3 preselects the filter for all image types.
            ofd.FilterIndex = 3;
            if (DialogResult.OK == ofd.ShowDialog())
            {
               this.Apri(ofd.FileName);
            }
        }

        public void Salva(string FilePathName)
        {
            // The switch is on the last four characters, which is why "jpeg" and "tiff" appear
            // without a dot. A path shorter than four characters makes Substring throw. An
            // extension that matches none of the cases returns without writing anything.
            switch (FilePathName.Substring(FilePathName.Length - 4, 4).ToLower())
            {
                case ".bmp":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Bmp);
                    return;
                case ".png":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Png);
                    return;
                case ".jpg":
                case "jpeg":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    return;
                case ".tif":
                case "tiff":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Tiff);
                    return;
                case ".gif":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Gif);
                    return;
                case ".emf":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Emf);
                    return;
                case ".wmf":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Wmf);
                    return;
                case ".ico":
                    bmpImmagineCorrente.Save(FilePathName, System.Drawing.Imaging.ImageFormat.Icon);
                    return;
            }

        }

        /// <summary>
        /// Mostra un dialog file-save e salva l'immagine corrente
        /// nel file scelto, nel formato indicato dalla sua estensione.
        /// </summary>
        public void Salva()
        {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "File bitmap (*.bmp)|*.bmp|" +
                    "File jpeg (*.jpg)|*.jpg|" +
                    "File tipo immagine|*.bmp;*.jpg;*.gif;*.png|" +
                    "Tutti i file (*.*)|*.*";
                // FilterIndex counts from 1, so 2 preselects the jpeg filter.
                sfd.FilterIndex = 2;
                if (DialogResult.OK == sfd.ShowDialog())
                {
                    this.Salva(sfd.FileName);
                }
        }

        /// <summary>
        /// Metodo che restituisce una copia dell'istanza irdBitmap.
        /// </summary>
        /// <returns>Copia dell'istanza corrente</returns>
        public irdBitmap Clone()
        {
            irdBitmap a = new irdBitmap();
            // Only the two bitmaps are copied; the file data, the history and the event handlers
            // are not.
            a.bmpImmagineCorrente = (Bitmap)this.bmpImmagineCorrente.Clone();
            a.bmpImmagineOriginale = (Bitmap)this.bmpImmagineOriginale.Clone();
            return a;
        }

        /// <summary>
        /// Funzione di gestione dell'annulla: Si occupa di gestire la LIFO
        /// con le immagini memorizzate e la stessa visualizzazione di quella
        /// corrente.
        /// </summary>
        public void Annulla()
        {
            if (this.lifoImmaginiAnnulla.Count > 0)
            {
                // The image being undone is saved on the redo stack before it is replaced, so
                // Ripeti can bring it back. The entry keeps the description of the step it
                // reverses.
                irdModifica immagineModificata = (irdModifica)this.lifoImmaginiAnnulla.Pop();
                this.tipoModifica = immagineModificata.Tipo;
                this.lifoImmaginiRipeti.Push(
                    new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
                this.bmpImmagineCorrente = immagineModificata.Immagine;
                OnImageUndo(null, new System.EventArgs());
                OnImageChanged();
            }
        }

        /// <summary>
        /// Funzione di gestione per la ripetizione: Si occupa di gestire la LIFO
        /// con le immagini memorizzate e la stessa visualizzazione di quella
        /// corrente.
        /// </summary>
        public void Ripeti()
        {
            if (this.lifoImmaginiRipeti.Count > 0)
            {
                // This mirrors Annulla: the current image goes back on the undo stack before the
                // redone image takes its place.
                irdModifica immagineModificata = (irdModifica)this.lifoImmaginiRipeti.Pop();
                this.tipoModifica = immagineModificata.Tipo;
                this.lifoImmaginiAnnulla.Push(
                    new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
                this.bmpImmagineCorrente = immagineModificata.Immagine;
                OnImageRedo(null, new System.EventArgs());
                OnImageChanged();
            }
        }
        /// <summary>
        ////     this is a count of how many blobs are founded
        /// </summary>
        /// <returns>quantity of blob</returns>
        public uint ObjCounter()
        {
            this.tipoModifica = "ObjCounter";
            this.lifoImmaginiAnnulla.Push(
                    new irdModifica((Bitmap)this.bmpImmagineCorrente.Clone(), this.tipoModifica));
            uint alg = 0;
            // The undo entry is pushed but no change event is raised; the count is returned to the
            // caller.
            alg = clsPipelineCounter.ObjCounter(this.bmpImmagineCorrente);
            return alg;
        }
        #region [Chiamante standard agli eventi]
        protected void OnImageChanged()
        {
            if (ImageChanged != null)
            {
                // All events here are raised with a null sender.
                ImageChanged(null, new System.EventArgs());
            }
        }

        protected void OnImageLoad()
        {
            // Both stacks are cleared before ImageLoad handlers run, so handlers see an empty
            // history.
            this.lifoImmaginiAnnulla.Clear();
            this.lifoImmaginiRipeti.Clear();
            if (ImageLoad != null)
            {
                ImageLoad(null, new System.EventArgs());
            }
        }

        protected void OnImageUndo(object sender,EventArgs e)
        {
            if(ImageUndo != null)
            {
                ImageUndo(sender,e);
            }
        }

        protected void OnImageRedo(object sender,EventArgs e)
        {
            if(ImageRedo != null)
            {
                ImageRedo(sender,e);
            }
        }
        #endregion
    }
}
