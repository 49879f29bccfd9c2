/*
 * Counts objects in the image shown by an attached irdImageBox, lets the user correct that count
 * by drawing ellipses, and saves the result with the images into a tImmagini row. Attaching a box
 * raises ImageBoxChanged, whose handler subscribes this strip to the box's load, tool-state, undo,
 * redo and change events. ObjCounter sets numeroTubi, each completed ellipse and each undo or redo
 * of one moves differenza, and the label shows their sum. Loading a new image resets both, and
 * saving reads both, so a box must be attached before the buttons do anything, and AssegnaDB
 * should supply the dataset before saving.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

namespace Lanbevex.VaStd
{
    public class irdImageToolStripCounter : irdImageToolStripStdTool
    {
        private ToolStripButton sbtnAvviaConteggio;
        private ToolStripButton sbtnAggiungi;
        private ToolStripLabel slblRisultato;
        private ContextMenuStrip cmnuCancella;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem mniCancella;
        /// <summary>
        /// Dataset that receives saved rows; the designer creates an empty one here, and AssegnaDB
        /// replaces it with the caller's dataset.
        /// </summary>
        private dsDb odsDb;
        private ToolStripButton sbtnSalva;
        private ToolStripButton sbtnSottrai;
        private ToolStripButton sbtnAnnulla;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(irdImageToolStripCounter));
            this.sbtnAvviaConteggio = new System.Windows.Forms.ToolStripButton();
            this.sbtnAggiungi = new System.Windows.Forms.ToolStripButton();
            this.slblRisultato = new System.Windows.Forms.ToolStripLabel();
            this.cmnuCancella = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mniCancella = new System.Windows.Forms.ToolStripMenuItem();
            this.odsDb = new Lanbevex.VaStd.dsDb();
            this.sbtnSalva = new System.Windows.Forms.ToolStripButton();
            this.sbtnSottrai = new System.Windows.Forms.ToolStripButton();
            this.sbtnAnnulla = new System.Windows.Forms.ToolStripButton();
            this.cmnuCancella.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odsDb)).BeginInit();
            this.SuspendLayout();
            // 
            // sbtnAvviaConteggio
            // 
            this.sbtnAvviaConteggio.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnAvviaConteggio.Enabled = false;
            this.sbtnAvviaConteggio.Image = ((System.Drawing.Image)(resources.GetObject("sbtnAvviaConteggio.Image")));
            this.sbtnAvviaConteggio.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnAvviaConteggio.Name = "sbtnAvviaConteggio";
            this.sbtnAvviaConteggio.Size = new System.Drawing.Size(23, 22);
            this.sbtnAvviaConteggio.Text = "toolStripButton1";
            this.sbtnAvviaConteggio.ToolTipText = "Avvia conteggio";
            // 
            // sbtnAggiungi
            // 
            this.sbtnAggiungi.CheckOnClick = true;
            this.sbtnAggiungi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnAggiungi.Enabled = false;
            this.sbtnAggiungi.Image = ((System.Drawing.Image)(resources.GetObject("sbtnAggiungi.Image")));
            this.sbtnAggiungi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnAggiungi.Name = "sbtnAggiungi";
            this.sbtnAggiungi.Size = new System.Drawing.Size(23, 20);
            this.sbtnAggiungi.Text = "Aggiungi";
            this.sbtnAggiungi.ToolTipText = "Aggiungi";
            // 
            // slblRisultato
            // 
            this.slblRisultato.Enabled = false;
            this.slblRisultato.Name = "slblRisultato";
            this.slblRisultato.Size = new System.Drawing.Size(20, 22);
            this.slblRisultato.Text = "n: ";
            this.slblRisultato.ToolTipText = "Elementi contati";
            // 
            // cmnuCancella
            // 
            this.cmnuCancella.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniCancella});
            this.cmnuCancella.Name = "cmnuCancella";
            this.cmnuCancella.Size = new System.Drawing.Size(126, 26);
            // 
            // mniCancella
            // 
            this.mniCancella.Image = ((System.Drawing.Image)(resources.GetObject("mniCancella.Image")));
            this.mniCancella.Name = "mniCancella";
            this.mniCancella.Size = new System.Drawing.Size(125, 22);
            this.mniCancella.Text = "Cancella";
            // 
            // odsDb
            // 
            this.odsDb.DataSetName = "dsDb";
            this.odsDb.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // sbtnSalva
            // 
            this.sbtnSalva.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnSalva.Enabled = false;
            this.sbtnSalva.Image = ((System.Drawing.Image)(resources.GetObject("sbtnSalva.Image")));
            this.sbtnSalva.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnSalva.Name = "sbtnSalva";
            this.sbtnSalva.Size = new System.Drawing.Size(23, 20);
            this.sbtnSalva.ToolTipText = "Salva dati";
            // 
            // sbtnSottrai
            // 
            this.sbtnSottrai.CheckOnClick = true;
            this.sbtnSottrai.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnSottrai.Enabled = false;
            this.sbtnSottrai.Image = ((System.Drawing.Image)(resources.GetObject("sbtnSottrai.Image")));
            this.sbtnSottrai.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnSottrai.Name = "sbtnSottrai";
            this.sbtnSottrai.Size = new System.Drawing.Size(23, 20);
            this.sbtnSottrai.Text = "toolStripButton1";
            this.sbtnSottrai.ToolTipText = "Sottrai";
            // 
            // sbtnAnnulla
            // 
            this.sbtnAnnulla.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnAnnulla.Enabled = false;
            this.sbtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("sbtnAnnulla.Image")));
            this.sbtnAnnulla.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnAnnulla.Name = "sbtnAnnulla";
            this.sbtnAnnulla.Size = new System.Drawing.Size(23, 22);
            this.sbtnAnnulla.ToolTipText = "Annulla operazione";
            // 
            // irdImageToolStripCounter
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbtnAvviaConteggio,
            this.sbtnAnnulla,
            this.slblRisultato,
            this.sbtnAggiungi,
            this.sbtnSottrai,
            this.sbtnSalva});
            this.cmnuCancella.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.odsDb)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// InitializeComponent has to run first because it creates the buttons wired below; the
        /// StdTool constructor has already attached its ItemAdded handler, so every item added
        /// there starts disabled.
        /// </summary>
        public irdImageToolStripCounter()
        {
            InitializeComponent();
            sbtnAvviaConteggio.Click += new EventHandler(sbtnAvviaConteggio_Click);
            sbtnAnnulla.Click += new EventHandler(sbtnAnnulla_Click);
            sbtnAggiungi.Click += new EventHandler(sbtnAggiungi_Click);
            sbtnSottrai.Click += new EventHandler(sbtnSottrai_Click);
            ImageBoxChanged += new ImageBoxChangeEventHandler(irdImageToolStripCounter_ImageBoxChanged);
            sbtnSalva.Click += new EventHandler(sbtnSalva_Click);
        }


        private void sbtnAnnulla_Click(object sender, EventArgs e)
        {
            // Sets the static stop flag on clsPipelineCounter; this button is enabled only between
            // the two Enabled assignments that surround ObjCounter in sbtnAvviaConteggio_Click.
            clsPipelineCounter.forceExit = true;
        }

        /// <summary>
        /// Count returned by the last ObjCounter call; manual corrections never change it.
        /// </summary>
        private uint numeroTubi;
        /// <summary>
        /// Net manual correction, +1 per added ellipse and -1 per subtracted one, reversed by undo;
        /// the label and the saved effective count both use numeroTubi + differenza.
        /// </summary>
        private int differenza;
        private double ps;
        private double ps1;
        private double l;
        private double l1;
        private double Ptot;
        private double D;
        private double D1;
        private double ltot;
        private double sm;
        private ToolStripComboBox ultimoOggetto;

        /// <summary>
        /// Writes the row keyed by the image's path and its name with extension into
        /// odsDb.tImmagini: a new row is filled and then added, and an existing one is overwritten
        /// in place only after the user confirms. Any exception goes to clsGestioneErrori.Errore,
        /// and columns already assigned on an existing row stay changed.
        /// </summary>
        private void sbtnSalva_Click(object sender, EventArgs e)
        {
            if (imgBox.IrdBitmap == null)
            {
                return;
            }
            try
            {
                bool salva = false;
                // The key joins FileName and FileExtension the same way FileName is stored below,
                // so a later save of the same file finds this row.
                dsDb.tImmaginiRow daSalvare = odsDb.tImmagini.FindByFilePathFileName(imgBox.IrdBitmap.FilePath, imgBox.IrdBitmap.FileName + imgBox.IrdBitmap.FileExtension);
                if (daSalvare == null)
                {
                    salva = true;
                    daSalvare = odsDb.tImmagini.NewtImmaginiRow();
                }
                else
                {
                    if (MessageBox.Show("Elemento già presente. Si desidera aggiornarlo?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        return;
                    }
                }
                daSalvare.FilePath = imgBox.IrdBitmap.FilePath;
                daSalvare.FileName = imgBox.IrdBitmap.FileName + imgBox.IrdBitmap.FileExtension;
                daSalvare.Diametro = D * 1000;
                // differenza is added before the uint cast; a negative total is stored as 0.
                daSalvare.NTubiEff = (uint)Math.Max(0L, numeroTubi + differenza);
                // NTubiRil keeps the raw automatic count: 120 counted with differenza -3 stores
                // 120 here and 117 in NTubiEff.
                daSalvare.NTubiRil = numeroTubi;
                daSalvare.Lunghezza = l;
                daSalvare.PesoSpe = ps;
                daSalvare.PesoTot = Ptot;
                daSalvare.Spessore = sm;
                daSalvare.Sviluppo = ltot;
                daSalvare.DtOraCre = imgBox.IrdBitmap.DtOraCreazione;
                daSalvare.DtOraMod = DateTime.Now;
                // Each image is stored as JPEG bytes only when its option is set; otherwise its
                // column is set to null, which also clears an image saved earlier into an existing
                // row.
                if (frmOpzioni.SalvaImgOrig)
                {
                    MemoryStream sMstmJpg = new MemoryStream();
                    imgBox.IrdBitmap.BitmapOriginale.Save(sMstmJpg, System.Drawing.Imaging.ImageFormat.Jpeg);
                    daSalvare.ImgOrig = sMstmJpg.ToArray();
                }
                else
                {
                    daSalvare.ImgOrig = null;
                }
                if (frmOpzioni.SalvaImgAtt)
                {
                    MemoryStream sMstmJpg2 = new MemoryStream();
                    imgBox.IrdBitmap.Bitmap.Save(sMstmJpg2, System.Drawing.Imaging.ImageFormat.Jpeg);
                    daSalvare.ImgAtt = sMstmJpg2.ToArray();
                }
                else
                {
                    daSalvare.ImgAtt = null;
                }
                // A new row enters the table only here, after every column has been set; an
                // existing row was already edited in place.
                if (salva)
                {
                    odsDb.tImmagini.AddtImmaginiRow(daSalvare);
                }
            }
            catch (Exception ex)
            {
                SelreLin.clsGestioneErrori.Errore(ex);
            }
        }

        /// <summary>
        /// Call this before saving so that rows land in the caller's dataset rather than in the
        /// strip's own designer-created one.
        /// </summary>
        public void AssegnaDB(dsDb DB)
        {
            this.odsDb = DB;
        }

        /// <summary>
        /// Runs each time a box is assigned to IrdImageBox and ties the count state to the box's
        /// load, tool-state, undo, redo and change events.
        /// </summary>
        private void irdImageToolStripCounter_ImageBoxChanged(object sender, EventArgs e)
        {
            imgBox.ImageLoad += new irdImageBox.ImageLoadEventHandler(imgBox_ImageLoad);
            imgBox.StatoStrumentoChanged += new irdImageBox.StatoStrumentoChangedEventHandler(imgBox_StatoStrumentoChanged);
            imgBox.ImageUndo += new irdImageBox.ImageUndoEventHandler(imgBox_ImageUndo);
            imgBox.ImageRedo += new irdImageBox.ImageRedoEventHandler(imgBox_ImageRedo);
            imgBox.ImageChanged += new irdImageBox.ImageChangedEventHandler(imgBox_ImageChanged);
        }

        private void imgBox_ImageChanged(object sender, EventArgs e)
        {
            // Runs after the base classes' ImageChanged handlers, which enable every item, so
            // Annulla is turned off again; it is meant to be live only during a count.
            sbtnAnnulla.Enabled = false;
        }

        private void imgBox_ImageLoad(object sender, EventArgs e)
        {
            // A new image starts with no count: both terms reset and the label drops back to its
            // bare prefix.
            Ptot = 0;
            numeroTubi = 0;
            differenza = 0;
            slblRisultato.Text = "n: ";
        }

        private void imgBox_ImageUndo(object sender, EventArgs e)
        {
            // The top of StackRipeti is matched against the labels passed to AvviaEllisse: undoing
            // an add lowers differenza by one, and undoing a subtract raises it. Any other
            // operation leaves the count alone.
            if (imgBox.StackRipetiCount > 0 && imgBox.StackRipetiText == "Aggiungi oggetto")
            {
                differenza--;
                slblRisultato.Text = "n: " + (numeroTubi + differenza).ToString();
            }
            else if (imgBox.StackRipetiCount > 0 && imgBox.StackRipetiText == "Sottrai oggetto")
            {
                differenza++;
                slblRisultato.Text = "n: " + (numeroTubi + differenza).ToString();
            }
        }

        private void imgBox_ImageRedo(object sender, EventArgs e)
        {
            // Mirror of the undo case, reading StackAnnulla: redoing an add raises differenza
            // again, and redoing a subtract lowers it.
            if (imgBox.StackAnnullaCount > 0 && imgBox.StackAnnullaText == "Aggiungi oggetto")
            {
                differenza++;
                slblRisultato.Text = "n: " + (numeroTubi + differenza).ToString();
            }
            else if (imgBox.StackAnnullaCount > 0 && imgBox.StackAnnullaText == "Sottrai oggetto")
            {
                differenza--;
                slblRisultato.Text = "n: " + (numeroTubi + differenza).ToString();
            }
        }

        private void imgBox_StatoStrumentoChanged(object sender, StatoStrumentoChangedEventArgs e)
        {
            // When another tool takes over, both toggles are unchecked so the buttons match the
            // box's active tool.
            if (imgBox.StrumentoAttivo != irdPictureBoxStrumenti.Ellisse)
            {
                sbtnAggiungi.Checked = false;
                sbtnSottrai.Checked = false;
                return;
            }
            // Only a finished ellipse changes the count; with Aggiungi unchecked the ellipse is
            // taken as a subtraction, the other way this strip starts the tool.
            if (e.StatoStrumento == irdPictureBoxStatiStrumento.Completo)
            {
                if (sbtnAggiungi.Checked)
                {
                    differenza++;
                }
                else
                {
                    differenza--;
                }
                slblRisultato.Text = "n: " + (numeroTubi + differenza).ToString();
            }
        }

        private void sbtnAvviaConteggio_Click(object sender, EventArgs e)
        {
            // The other buttons stay disabled while ObjCounter runs, so no ellipse can be marked
            // against a stale count; differenza is reset, which drops corrections made to an
            // earlier count.
            sbtnAggiungi.Enabled = false;
            sbtnSottrai.Enabled =false;
            sbtnAvviaConteggio.Enabled = false;
            sbtnAnnulla.Enabled = true;

            this.Cursor = Cursors.WaitCursor;
            numeroTubi = imgBox.ObjCounter();
            differenza = 0;
            slblRisultato.Text = "n: " + numeroTubi.ToString();
            this.Cursor = Cursors.Default;
            sbtnAggiungi.Enabled = true;
            sbtnSottrai.Enabled = true;
            sbtnAvviaConteggio.Enabled = true;
            sbtnAnnulla.Enabled = false;
        }

        private void sbtnAggiungi_Click(object sender, EventArgs e)
        {
            if (sbtnAggiungi.CheckState == CheckState.Checked)
            {
                // Aggiungi and Sottrai exclude each other; setting Checked in code raises no
                // Click, so Sottrai's handler does not run FermaStrumento here.
                sbtnSottrai.Checked = false;
                // The ellipse size follows clsPipelineCounter.white_border_ray: a value of 11
                // gives 16.5, which the cast truncates to 16.
                int sEllipseRay = (int)(clsPipelineCounter.white_border_ray * 1.5);
                imgBox.AvviaEllisse(sEllipseRay, sEllipseRay, System.Drawing.Color.Yellow, System.Drawing.Color.Yellow,
                   175, "Aggiungi oggetto");
            }
            else
            {
                // Unchecking the toggle stops the active tool on the box.
                imgBox.FermaStrumento();
            }
        }

        private void sbtnSottrai_Click(object sender, EventArgs e)
        {
            if (sbtnSottrai.CheckState == CheckState.Checked)
            {
                // Same as Aggiungi, using DarkBlue and the label that imgBox_ImageUndo and
                // imgBox_ImageRedo look for.
                sbtnAggiungi.Checked = false;
                int sEllipseRay = (int)(clsPipelineCounter.white_border_ray * 1.5);
                imgBox.AvviaEllisse(sEllipseRay, sEllipseRay, System.Drawing.Color.DarkBlue, System.Drawing.Color.DarkBlue,
                    175, "Sottrai oggetto");
            }
            else
            {
                imgBox.FermaStrumento();
            }
        }
    }
}
