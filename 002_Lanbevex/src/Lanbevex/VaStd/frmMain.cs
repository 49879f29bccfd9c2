/*
 * Runs an image-viewing application whose start-up and shutdown go through this form. Main shows a
 * start form, checks access, and only then runs the main form. On Load the main form restores the
 * image folder, the thumbnail width and the DB.ird dataset, then closes the start form. Every
 * toolbar and the status strip is bound to the one image box, which opens files clicked in the
 * thumbnail list or images stored in the dataset. On closing, the form writes the thumbnail width,
 * each top toolbar's row and position, the options and the dataset back out.
 */
#region Using directives

using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using SelreLin;
using System.Globalization;

#endregion

namespace Lanbevex.VaStd
{
    public class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shared by Main and frmMain_Load: the start form stays open through the access check and
        /// settings loading, and frmMain_Load closes it.
        /// </summary>
        static private frmStart ofrmStart;

        private irdImageBox oirdImageBox;
        private irdImageToolStripFile irdImageToolStripFile1;
        private ToolStripContainer toolStripContainer1;
        private irdImageToolStripTool1 irdImageToolStripTool11;
        private irdImageToolStripTool2 irdImageToolStripTool21;
        private irdImageToolStripRegolazioni irdImageToolStripRegolazioni1;
        private irdImageStatusStripStd irdImageStatusStripStd1;
        private irdImageToolStripColori irdImageToolStripColori1;
        private irdImageToolStripCounter irdImageToolStripCounter1;
        private ImageList imageList1;
        private MivaLor.AsSplitterStd splitter1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem strumentiToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem esciToolStripMenuItem;
        private ToolStripMenuItem opzioniToolStripMenuItem;
        private ToolStripMenuItem fileToolStripMenuItem1;
        private ToolStripMenuItem esciToolStripMenuItem1;
        private ToolStripMenuItem strumentiToolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem opzioniToolStripMenuItem1;
        private ToolStripMenuItem informazioniSuToolStripMenuItem;
        private irdImageToolStripDebug irdImageToolStripDebug1;
        private FolderBrowserDialog folderBrowserDialog1;
        private irdThumbnail oirdThumbnail;
        private dsDb odsDb;
        private ToolStripMenuItem risultatiToolStripMenuItem;
        private irdImageToolStripEdge irdImageToolStripEdge1;
        private ToolStripMenuItem attivaToolStripMenuItem;
        private System.ComponentModel.IContainer components;

        #region Istanze
        private irdBitmap immagine = new irdBitmap();
        #endregion



        public frmMain()
        {
            // The culture is set before settings are loaded, so stored numbers such as the
            // thumbnail width are parsed with en-US rules. They are loaded on Load, after the
            // form's scaling, so the stored width is the width shown.
            InitializeComponent();
            //forza americano 
            System.Windows.Forms.Application.CurrentCulture = new CultureInfo("en-US");

            // Saving is tied to FormClosing, so settings and the dataset are written on each close
            // of the main form.
            FormClosing += new FormClosingEventHandler(frmMain_FormClosing);
            WindowState = FormWindowState.Maximized;
        }


        void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            SalvaImpostazioni();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.toolStripContainer1 = new ToolStripContainer();
            this.splitter1 = new MivaLor.AsSplitterStd();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem1 = new ToolStripMenuItem();
            this.esciToolStripMenuItem1 = new ToolStripMenuItem();
            this.strumentiToolStripMenuItem1 = new ToolStripMenuItem();
            this.opzioniToolStripMenuItem1 = new ToolStripMenuItem();
            this.risultatiToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.informazioniSuToolStripMenuItem = new ToolStripMenuItem();
            this.imageList1 = new ImageList(this.components);
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.esciToolStripMenuItem = new ToolStripMenuItem();
            this.strumentiToolStripMenuItem = new ToolStripMenuItem();
            this.opzioniToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.folderBrowserDialog1 = new FolderBrowserDialog();
            this.odsDb = new dsDb();
            this.attivaToolStripMenuItem = new ToolStripMenuItem();
            this.irdImageStatusStripStd1 = new irdImageStatusStripStd();
            this.oirdImageBox = new irdImageBox();
            this.oirdThumbnail = new irdThumbnail();
            this.irdImageToolStripFile1 = new irdImageToolStripFile();
            this.irdImageToolStripTool21 = new irdImageToolStripTool2();
            this.irdImageToolStripColori1 = new irdImageToolStripColori();
            this.irdImageToolStripRegolazioni1 = new irdImageToolStripRegolazioni();
            this.irdImageToolStripTool11 = new irdImageToolStripTool1();
            this.irdImageToolStripEdge1 = new irdImageToolStripEdge();
            this.irdImageToolStripCounter1 = new irdImageToolStripCounter();
            this.irdImageToolStripDebug1 = new irdImageToolStripDebug();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odsDb)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.irdImageStatusStripStd1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.oirdImageBox);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitter1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.oirdThumbnail);
            this.toolStripContainer1.ContentPanel.Size = new Size(980, 254);
            this.toolStripContainer1.Dock = DockStyle.Fill;
            this.toolStripContainer1.Location = new Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new Size(980, 450);
            this.toolStripContainer1.TabIndex = 25;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.BackColor = Color.FromArgb(224, 223, 227);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.irdImageToolStripFile1);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.irdImageToolStripEdge1);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.irdImageToolStripTool11);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.irdImageToolStripTool21);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.irdImageToolStripColori1);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.irdImageToolStripRegolazioni1);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.irdImageToolStripCounter1);
            // 
            // splitter1
            // 
            this.splitter1.BackColor = Color.FromArgb(224, 223, 227);
            this.splitter1.Chiuso = false;
            this.splitter1.ColoreMouseSopra = Color.PowderBlue;
            this.splitter1.Location = new Point(147, 0);
            this.splitter1.MinSize = 0;
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new Size(8, 254);
            this.splitter1.TabIndex = 26;
            this.splitter1.TabStop = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = DockStyle.None;
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.strumentiToolStripMenuItem1,
            this.toolStripMenuItem2});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(980, 24);
            this.menuStrip1.TabIndex = 49;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.esciToolStripMenuItem1});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new Size(35, 20);
            this.fileToolStripMenuItem1.Text = "&File";
            // 
            // esciToolStripMenuItem1
            // 
            this.esciToolStripMenuItem1.Image = ((Image)(resources.GetObject("esciToolStripMenuItem1.Image")));
            this.esciToolStripMenuItem1.Name = "esciToolStripMenuItem1";
            this.esciToolStripMenuItem1.ShortcutKeys = Keys.Alt | Keys.F4;
            this.esciToolStripMenuItem1.Size = new Size(143, 22);
            this.esciToolStripMenuItem1.Text = "Es&ci";
            this.esciToolStripMenuItem1.Click += new EventHandler(this.esciToolStripMenuItem_Click);
            // 
            // strumentiToolStripMenuItem1
            // 
            this.strumentiToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.opzioniToolStripMenuItem1,
            this.risultatiToolStripMenuItem});
            this.strumentiToolStripMenuItem1.Name = "strumentiToolStripMenuItem1";
            this.strumentiToolStripMenuItem1.Size = new Size(65, 20);
            this.strumentiToolStripMenuItem1.Text = "&Strumenti";
            // 
            // opzioniToolStripMenuItem1
            // 
            this.opzioniToolStripMenuItem1.Image = ((Image)(resources.GetObject("opzioniToolStripMenuItem1.Image")));
            this.opzioniToolStripMenuItem1.Name = "opzioniToolStripMenuItem1";
            this.opzioniToolStripMenuItem1.Size = new Size(132, 22);
            this.opzioniToolStripMenuItem1.Text = "&Opzioni...";
            this.opzioniToolStripMenuItem1.Click += new EventHandler(this.opzioniToolStripMenuItem1_Click);
            // 
            // risultatiToolStripMenuItem
            // 
            this.risultatiToolStripMenuItem.Image = ((Image)(resources.GetObject("risultatiToolStripMenuItem.Image")));
            this.risultatiToolStripMenuItem.Name = "risultatiToolStripMenuItem";
            this.risultatiToolStripMenuItem.Size = new Size(132, 22);
            this.risultatiToolStripMenuItem.Text = "&Risultati";
            this.risultatiToolStripMenuItem.Click += new EventHandler(this.risultatiToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new ToolStripItem[] {
            this.informazioniSuToolStripMenuItem,
            this.attivaToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new Size(24, 20);
            this.toolStripMenuItem2.Text = "&?";
            // 
            // informazioniSuToolStripMenuItem
            // 
            this.informazioniSuToolStripMenuItem.Image = ((Image)(resources.GetObject("informazioniSuToolStripMenuItem.Image")));
            this.informazioniSuToolStripMenuItem.Name = "informazioniSuToolStripMenuItem";
            this.informazioniSuToolStripMenuItem.Size = new Size(170, 22);
            this.informazioniSuToolStripMenuItem.Text = "&Informazioni su...";
            this.informazioniSuToolStripMenuItem.Click += new EventHandler(this.informazioniSuToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "LogoPerApplicazioni.jpg");
            this.imageList1.Images.SetKeyName(1, "logoOmbrello.jpg");
            this.imageList1.Images.SetKeyName(2, "eXtremVision.bmp");
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // esciToolStripMenuItem
            // 
            this.esciToolStripMenuItem.Name = "esciToolStripMenuItem";
            this.esciToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.F4;
            this.esciToolStripMenuItem.Size = new Size(152, 22);
            this.esciToolStripMenuItem.Text = "Es&ci";
            this.esciToolStripMenuItem.Click += new EventHandler(this.esciToolStripMenuItem_Click);
            // 
            // strumentiToolStripMenuItem
            // 
            this.strumentiToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.opzioniToolStripMenuItem});
            this.strumentiToolStripMenuItem.Name = "strumentiToolStripMenuItem";
            this.strumentiToolStripMenuItem.Size = new Size(65, 20);
            this.strumentiToolStripMenuItem.Text = "&Strumenti";
            // 
            // opzioniToolStripMenuItem
            // 
            this.opzioniToolStripMenuItem.Name = "opzioniToolStripMenuItem";
            this.opzioniToolStripMenuItem.Size = new Size(120, 22);
            this.opzioniToolStripMenuItem.Text = "&Opzioni";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(24, 20);
            this.toolStripMenuItem1.Text = "&?";
            // 
            // odsDb
            // 
            this.odsDb.DataSetName = "dsDb";
            this.odsDb.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // attivaToolStripMenuItem
            // 
            this.attivaToolStripMenuItem.Image = ((Image)(resources.GetObject("attivaToolStripMenuItem.Image")));
            this.attivaToolStripMenuItem.Name = "attivaToolStripMenuItem";
            this.attivaToolStripMenuItem.Size = new Size(170, 22);
            this.attivaToolStripMenuItem.Text = "Attiva...";
            this.attivaToolStripMenuItem.Click += new EventHandler(this.attivaToolStripMenuItem_Click);
            // 
            // irdImageStatusStripStd1
            // 
            this.irdImageStatusStripStd1.Dock = DockStyle.None;
            this.irdImageStatusStripStd1.IrdImageBox = this.oirdImageBox;
            this.irdImageStatusStripStd1.Location = new Point(0, 0);
            this.irdImageStatusStripStd1.Name = "irdImageStatusStripStd1";
            this.irdImageStatusStripStd1.ShowItemToolTips = true;
            this.irdImageStatusStripStd1.Size = new Size(980, 22);
            this.irdImageStatusStripStd1.TabIndex = 25;
            this.irdImageStatusStripStd1.Text = "irdImageStatusStripStd1";
            // 
            // oirdImageBox
            // 
            this.oirdImageBox.AutoScroll = true;
            this.oirdImageBox.BackColor = Color.White;
            this.oirdImageBox.Dock = DockStyle.Fill;
            this.oirdImageBox.Location = new Point(155, 0);
            this.oirdImageBox.Name = "oirdImageBox";
            this.oirdImageBox.Size = new Size(825, 254);
            this.oirdImageBox.TabIndex = 24;
            this.oirdImageBox.Zoom = 100F;
            // 
            // oirdThumbnail
            // 
            this.oirdThumbnail.Dock = DockStyle.Left;
            this.oirdThumbnail.Location = new Point(0, 0);
            this.oirdThumbnail.Name = "oirdThumbnail";
            this.oirdThumbnail.SelectedPath = "";
            this.oirdThumbnail.Size = new Size(147, 254);
            this.oirdThumbnail.TabIndex = 27;
            this.oirdThumbnail.ImageClick += new irdThumbnail.ImageClickEventHandler(this.oirdThumbnail_ImageClick);
            this.oirdThumbnail.PathChanged += new irdThumbnail.PathChangedEventHandler(this.oirdThumbnail_PathChanged);
            // 
            // irdImageToolStripFile1
            // 
            this.irdImageToolStripFile1.Dock = DockStyle.None;
            this.irdImageToolStripFile1.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripFile1.Location = new Point(3, 24);
            this.irdImageToolStripFile1.Name = "irdImageToolStripFile1";
            this.irdImageToolStripFile1.Size = new Size(253, 25);
            this.irdImageToolStripFile1.TabIndex = 0;
            this.irdImageToolStripFile1.Text = "irdImageToolStripFile1";
            // 
            // irdImageToolStripTool21
            // 
            this.irdImageToolStripTool21.Dock = DockStyle.None;
            this.irdImageToolStripTool21.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripTool21.Location = new Point(57, 74);
            this.irdImageToolStripTool21.Name = "irdImageToolStripTool21";
            this.irdImageToolStripTool21.ResizeHeight = 600u;
            this.irdImageToolStripTool21.ResizeWidth = 800u;
            this.irdImageToolStripTool21.Size = new Size(247, 25);
            this.irdImageToolStripTool21.TabIndex = 45;
            this.irdImageToolStripTool21.Text = "pippo";
            // 
            // irdImageToolStripColori1
            // 
            this.irdImageToolStripColori1.Dock = DockStyle.None;
            this.irdImageToolStripColori1.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripColori1.Location = new Point(95, 99);
            this.irdImageToolStripColori1.Name = "irdImageToolStripColori1";
            this.irdImageToolStripColori1.Size = new Size(55, 25);
            this.irdImageToolStripColori1.TabIndex = 47;
            this.irdImageToolStripColori1.Text = "  x ";
            // 
            // irdImageToolStripRegolazioni1
            // 
            this.irdImageToolStripRegolazioni1.Dock = DockStyle.None;
            this.irdImageToolStripRegolazioni1.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripRegolazioni1.Location = new Point(3, 124);
            this.irdImageToolStripRegolazioni1.Name = "irdImageToolStripRegolazioni1";
            this.irdImageToolStripRegolazioni1.Size = new Size(349, 25);
            this.irdImageToolStripRegolazioni1.TabIndex = 46;
            this.irdImageToolStripRegolazioni1.Text = "pippo";
            // 
            // irdImageToolStripTool11
            // 
            this.irdImageToolStripTool11.Dock = DockStyle.None;
            this.irdImageToolStripTool11.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripTool11.Location = new Point(3, 74);
            this.irdImageToolStripTool11.Name = "irdImageToolStripTool11";
            this.irdImageToolStripTool11.Size = new Size(54, 25);
            this.irdImageToolStripTool11.TabIndex = 44;
            this.irdImageToolStripTool11.Text = "pippo";
            // 
            // irdImageToolStripEdge1
            // 
            this.irdImageToolStripEdge1.Dock = DockStyle.None;
            this.irdImageToolStripEdge1.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripEdge1.Location = new Point(40, 49);
            this.irdImageToolStripEdge1.Name = "irdImageToolStripEdge1";
            this.irdImageToolStripEdge1.Size = new Size(110, 25);
            this.irdImageToolStripEdge1.TabIndex = 50;
            // 
            // irdImageToolStripCounter1
            // 
            this.irdImageToolStripCounter1.Dock = DockStyle.None;
            this.irdImageToolStripCounter1.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripCounter1.Location = new Point(5, 149);
            this.irdImageToolStripCounter1.Name = "irdImageToolStripCounter1";
            this.irdImageToolStripCounter1.Size = new Size(145, 25);
            this.irdImageToolStripCounter1.TabIndex = 48;
            // 
            // irdImageToolStripDebug1
            // 
            this.irdImageToolStripDebug1.Dock = DockStyle.None;
            this.irdImageToolStripDebug1.IrdImageBox = this.oirdImageBox;
            this.irdImageToolStripDebug1.Location = new Point(550, 49);
            this.irdImageToolStripDebug1.Name = "irdImageToolStripDebug1";
            this.irdImageToolStripDebug1.Size = new Size(33, 25);
            this.irdImageToolStripDebug1.TabIndex = 50;
            // 
            // frmMain
            // 
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.FromArgb(224, 223, 227);
            this.ClientSize = new Size(980, 450);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmMain";
            this.Text = " lanbevex | eXtraVision |";
            this.Load += new EventHandler(this.frmMain_Load);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.odsDb)).EndInit();
            this.ResumeLayout(false);
        }

        [STAThread]
        static void Main()
        {

            ofrmStart = new frmStart();
            ofrmStart.Show();

            // When access is refused, the main form never runs and Main returns after the message,
            // ending the program.
            if (clsChiave.AccessoAbilitato(ofrmStart))
            {
                // Run blocks until the main form closes, which triggers SalvaImpostazioni through
                // FormClosing.
                System.Windows.Forms.Application.Run(new frmMain());
            }
            else
            {
                MessageBox.Show("Autorizzazione negata","Attivazione",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        private void esciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void opzioniToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            frmOpzioni oFrmOpzioni = new frmOpzioni();
            oFrmOpzioni.ShowDialog();
        }

        private void risultatiToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmRisultati oFrmRisultati = new frmRisultati(odsDb);
            // Only a Yes result opens an image; any other result from the results dialog does
            // nothing.
            if (oFrmRisultati.ShowDialog() == DialogResult.Yes)
            {
                // apri immagine 
                dsDb.tImmaginiRow Riga = oFrmRisultati.RigaCorrente;
                // Rows with no stored original bytes cannot be shown, so the user gets a message
                // instead.
                if (!Riga.IsImgOrigNull())
                {
                    MemoryStream oms = new MemoryStream(Riga.ImgOrig);
                    // The name is the stored folder and file joined with a backslash, e.g.
                    // FilePath "C:\img" and FileName "a.bmp" give "C:\img\a.bmp".
                    oirdImageBox.ApriRaster(oms, Riga.FilePath + @"\" + Riga.FileName);

                }
                else
                {
                    MessageBox.Show("Immagine non disponibile", "Recupero dati", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void informazioniSuToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmInfoSu oFrmInfoSu = new frmInfoSu();
            oFrmInfoSu.ShowDialog();
        }

        private void CaricaImpostazioni()
        {
            try
            {
                string Path = frmOpzioni.ImpostazioniGet("PathImgDef");
                // An empty setting falls back to the img folder under the executable's startup
                // path.
                if (Path == "") Path = System.Windows.Forms.Application.StartupPath + @"\img";
                oirdThumbnail.SelectedPath = Path;

                // Thumbnail
                string sThumbnailWidth = frmOpzioni.ImpostazioniGet("oirdThumbnail.Width");

                // An empty string means no width was stored; a non-numeric one is passed over too,
                // so the database load and counter setup below still run.
                int iThumbnailWidth;
                if (int.TryParse(sThumbnailWidth, out iThumbnailWidth)) oirdThumbnail.Width = iThumbnailWidth;

                // DB
                string sFile = "DB.ird";
                // A relative file name resolves against the current working directory, not the
                // startup path; when the file is missing the dataset stays empty.
                FileInfo oFileInfo = new FileInfo(sFile);
                if (oFileInfo.Exists) odsDb.ReadXml(sFile);

                // Counter
                irdImageToolStripCounter1.AssegnaDB(odsDb);
            }
            catch (System.Exception exc)
            {
                // One catch covers every step, so an exception here skips the rest, e.g. a failing
                // ReadXml leaves the counter toolbar without the dataset.
                clsGestioneErrori.Errore(exc);
            }
        }

        public void SalvaImpostazioni()
        {
            try
            {

                // Stored as text and read back with int.TryParse in CaricaImpostazioni.
                frmOpzioni.ImpostazioniSet("oirdThumbnail.Width", oirdThumbnail.Width.ToString());


                // iRow is the index of each row in the top panel, top to bottom, and is stored
                // with every control in that row.
                int iRow = 0;
                foreach (ToolStripPanelRow oRow in toolStripContainer1.TopToolStripPanel.Rows)
                {
                    // The per-row try keeps a failure in one row from stopping later rows, and
                    // iRow still advances past it.
                    try
                    {
                        foreach (Control oControl in oRow.Controls)
                        {

                            frmOpzioni.ImpostazioniSet(oControl.Name + ".Panel", "Top");
                            frmOpzioni.ImpostazioniSet(oControl.Name + ".Row", iRow.ToString());
                            // Keys are the control's Name plus a suffix, e.g.
                            // irdImageToolStripFile1 in the first row at X 3 stores
                            // "irdImageToolStripFile1.Row" = "0" and "irdImageToolStripFile1.X" =
                            // "3"; menuStrip1 sits in this panel and is stored too.
                            frmOpzioni.ImpostazioniSet(oControl.Name + ".X", oControl.Location.X.ToString());
                            frmOpzioni.ImpostazioniSet(oControl.Name + ".Y", oControl.Location.Y.ToString());

                        }
                    }
                    catch (System.Exception exc)
                    {
                        clsGestioneErrori.Errore(exc);
                    }
                    iRow++;
                }

                // salva sulla configurazione che ho caricato
                frmOpzioni.SalvaImpostazioni();

                // DB
                {
                    string sFile = "DB.ird";
                    // Runs after the options are saved, so a failing dataset write does not lose
                    // them; an earlier exception skips this write.
                    odsDb.WriteXml(sFile);
                }
            }
            catch (System.Exception exc)
            {
                clsGestioneErrori.Errore(exc);
            }

        }

        private void oirdThumbnail_ImageClick(object sender, ImageClickEventArgs e)
        {
            // An empty path releases the current image instead of opening one.
            if (e.SelectedFilePathName != "")
            {
                oirdImageBox.ApriRaster(e.SelectedFilePathName);

            }
            else
            {
                oirdImageBox.RilasciaImmagine();

            }

            // Runs after either branch, so the mask button state follows every click.
            irdImageToolStripTool11.AttivaPulsanteMaschera();
        }

        private void oirdThumbnail_PathChanged(object sender, PathChangedEventArgs e)
        {
            // Each folder change overwrites PathImgDef, the key CaricaImpostazioni reads to choose
            // the starting folder.
            frmOpzioni.ImpostazioniSet("PathImgDef", oirdThumbnail.SelectedPath);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.CaricaImpostazioni();
            // Pending window messages are processed so the restored settings take effect before
            // the Mono adjustment below.
            System.Windows.Forms.Application.DoEvents();
            // Mono sizes the top panel from its preferred size, not from its rows, and leaves the
            // strips where the form's scaling moved them: the panel keeps the height of its rows,
            // and one change of its width lays the rows out again.
            if (Type.GetType("Mono.Runtime") != null)
            {
                toolStripContainer1.TopToolStripPanel.AutoSize = false;
                toolStripContainer1.TopToolStripPanel.Width--;
            }
            // Closed only after settings and the dataset are loaded.
            ofrmStart.Close();
        }

        private void attivaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The activation dialog receives the machine id, customer, temporary flag and expiry
            // from clsChiave.
            frmAttivazione oFrmAttivazione = new frmAttivazione(clsChiave.IdMacchina(), clsChiave.Cliente, clsChiave.Temporaneo, clsChiave.dtScadenza);
            oFrmAttivazione.ShowDialog();
        }


    }
}
