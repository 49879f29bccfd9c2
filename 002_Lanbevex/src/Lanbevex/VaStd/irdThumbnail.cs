/*
 * Shows a folder's .jpg files as thumbnails in a tile list, with a path box, browse, reload and
 * open-folder buttons, and a context menu that deletes the selected file. Any change to the path
 * text, whether typed, browsed or set through SelectedPath, reloads the list. A load that finishes
 * raises PathChanged, and clicking an item raises ImageClick with that item's full path. Each item
 * keeps its full path in Tag and uses the same path as its image-list key, which is how deletion
 * finds both.
 */
using System;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    public class irdThumbnail : UserControl
    {
        public delegate void ImageClickEventHandler(Object sender, ImageClickEventArgs e);
        public delegate void PathChangedEventHandler(Object sender, PathChangedEventArgs e);

        #region Variabili interne e private
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlFilePath;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnSfoglia;
        private System.Windows.Forms.ListView lsvFile;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip cmnuThumbnail;
        private System.Windows.Forms.ToolStripMenuItem smnuCancella;
        private System.Windows.Forms.Button btnAggiorna;
        private System.Windows.Forms.Button btnApri;
        /// <summary>
        /// Counts the loads, so a load that a newer one, started while it waits, has replaced
        /// stops adding its files.
        /// </summary>
        private int caricamenti;
        #endregion

        #region Eventi
        /// <summary>
        /// These are private backing events: the public accessors only forward subscriptions to
        /// them, and the On methods raise them.
        /// </summary>
        private event ImageClickEventHandler ImageClickEvent;
        private event PathChangedEventHandler PathChangedEvent;

        #region ImageClick
        /// <summary>
        /// Scatenato ogni volta che si seleziona un'immagine
        /// </summary>
        public event ImageClickEventHandler ImageClick
        {
            add
            {
                ImageClickEvent += value;
            }
            remove
            {
                ImageClickEvent -= value;
            }
        }
        #endregion

        #region PathChanged
        /// <summary>
        /// Scatenato quando viene modificato il percorso
        /// </summary>
        public event PathChangedEventHandler PathChanged
        {
            add
            {
                PathChangedEvent += value;
            }
            remove
            {
                PathChangedEvent -= value;
            }
        }
        #endregion

        #endregion

        #region Proprietà

        #region SelectedPath
        /// <summary>
        /// Ottiene/imposta il percorso selezionato
        /// </summary>
        public string SelectedPath
        {
            get
            {
                return this.txtPath.Text;
            }
            set
            {
                // Writing the text raises TextChanged, which reloads the list when the value
                // differs from the current one.
                this.txtPath.Text = value;
            }
        }
        #endregion

        #endregion

        #region Costruttori e finalizzatori

        /// <summary>
        /// Costruttore standard
        /// </summary>
        public irdThumbnail()
        {
            InitializeComponent();
            smnuCancella.Click += new EventHandler(smnuCancella_Click);

        }

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion

        #region Metodi

        #region smnuCancella_Click
        void smnuCancella_Click(object sender, EventArgs e)
        {
            if (
                    MessageBox.Show(
                        "Si vuole eliminare il file in modo permanente?",
                        "Cancellazione",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Exclamation
                    ) == DialogResult.Yes
                )
            {
                // MultiSelect is off, so the first selected item is the only one, and its Tag
                // holds the full path that CaricaFile stored.
                System.IO.FileInfo f = new System.IO.FileInfo(lsvFile.SelectedItems[0].Tag.ToString());
                // If the file is already gone, nothing changes and the item stays in the list.
                if (f.Exists == true)
                {
                    lsvFile.Items.Remove(lsvFile.SelectedItems[0]);
                    // With the item removed nothing is selected, so subscribers receive an empty
                    // path before the file is deleted.
                    lsvFile_Click(null, new EventArgs());
                    // The thumbnail was added under the file's full path, so the same key removes
                    // it.
                    imageList1.Images.RemoveByKey(f.FullName);
                    f.Delete();
                }
            }
        }
        #endregion

        #region btnSfoglia_Click
        private void btnSfoglia_Click(object sender, EventArgs e)
        {
            // Starts the dialog at the current path. On OK the new text raises TextChanged, which
            // reloads the list, and picking the same folder reloads nothing.
            folderBrowserDialog1.SelectedPath = txtPath.Text;
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = folderBrowserDialog1.SelectedPath;
            }
        }
        #endregion

        #region txtPath_TextChanged
        private void txtPath_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke, and partial paths that name no existing folder leave the
            // list as it was.
            toolTip1.SetToolTip(txtPath,txtPath.Text);
            CaricaFile(txtPath.Text);
        }
        #endregion

        #region btnAggiorna_Click
        private void btnAggiorna_Click(object sender, EventArgs e)
        {
            CaricaFile(txtPath.Text);
        }
        #endregion

        #region CaricaFile
        private void CaricaFile(String ImageFilePath)
        {
            // An empty path or a missing folder returns before anything is cleared, so the
            // previous list stays and PathChanged is not raised.
            if (ImageFilePath == "")
            {
                return;
            }

            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(ImageFilePath);
            if (di.Exists == false)
            {
                return;
            }

            // Example: a load takes number 3. If DoEvents lets a keystroke start load 4, load 3
            // sees 4 != 3 at its next file and returns without raising PathChanged.
            int caricamento = ++caricamenti;
            // Thumbnails are 64x48 pixels, replacing the 32x32 size set in the designer.
            imageList1.ImageSize = new System.Drawing.Size(64, 48);
            imageList1.Images.Clear();
            lsvFile.Items.Clear();
            foreach (System.IO.FileInfo file in di.GetFiles())
            {
                // Lets the window repaint and take input during a long load, which is also what
                // lets a newer load start re-entrantly.
                System.Windows.Forms.Application.DoEvents();
                if (caricamento != caricamenti) return;

                // Lowercasing also matches .JPG, but .jpeg and other formats are skipped.
                if (file.Extension.ToLower() == ".jpg")
                {
                    ListViewItem item = new ListViewItem();

                    item.Text = file.Name;
                    // Tag keeps the full path for ImageClick and deletion. The stream and source
                    // image below are disposed once the bitmap copy exists, so the file is not
                    // held open when it is deleted later.
                    item.Tag = file.FullName;
                    // The list keeps a thumbnail of its own, made while the file is open.
                    using (System.IO.Stream strm = System.IO.File.OpenRead(file.FullName))
                    using (System.Drawing.Image img = System.Drawing.Image.FromStream(strm))
                        imageList1.Images.Add(file.FullName, new System.Drawing.Bitmap(img, imageList1.ImageSize));
                    item.ImageKey = file.FullName;
                    lsvFile.Items.Add(item);
                }
            }

            // Raised only when the loop ran to the end for this load.
            OnPathChanged();
        }
        #endregion

        #region lsvFile_Click
        private void lsvFile_Click(object sender, EventArgs e)
        {
            OnImageClick();
        }
        #endregion

        #region OnImageClick
        /// <summary>
        /// Scatena l'evento ImageClick
        /// </summary>
        protected void OnImageClick()
        {
            // Sender is passed as null, and with nothing selected handlers get an empty path
            // rather than no event.
            if (ImageClickEvent != null)
            {
                if (lsvFile.SelectedItems.Count > 0)
                {
                    ImageClickEvent(
                        null,
                        new ImageClickEventArgs(lsvFile.SelectedItems[0].Tag.ToString())
                    );
                }
                else
                {
                    ImageClickEvent(
                        null,
                        new ImageClickEventArgs("")
                    );
                }
            }
        }
        #endregion

        #region OnPathChanged
        /// <summary>
        /// Scatena l'evento PathChanged
        /// </summary>
        protected void OnPathChanged()
        {
            if (PathChangedEvent != null)
            {
                PathChangedEvent(
                    null,
                    new PathChangedEventArgs(txtPath.Text)
                );
            }
        }
        #endregion

        #region lsvFile_MouseClick
        private void lsvFile_MouseClick(object sender, MouseEventArgs e)
        {
            // A right click opens the delete menu at the cursor's screen position.
            if(e.Button == MouseButtons.Right && lsvFile.SelectedIndices[0]>=0)
            {
                cmnuThumbnail.Show(MousePosition);
            }
        }
        #endregion

        #region btnApri_Click
        private void btnApri_Click(object sender, EventArgs e)
        {
            System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(txtPath.Text);

            // An existing folder is handed to the shell to open; otherwise an error box is shown.
            if (di.Exists == true)
            {
                System.Diagnostics.Process.Start(txtPath.Text);
            }
            else
            {
                MessageBox.Show("Percorso inesistente", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// The tile list takes its icons from imageList1, stored at 8-bit colour depth, and allows
        /// only one selected item at a time, which the handlers above rely on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(irdThumbnail));
            this.pnlFilePath = new System.Windows.Forms.Panel();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnSfoglia = new System.Windows.Forms.Button();
            this.btnAggiorna = new System.Windows.Forms.Button();
            this.btnApri = new System.Windows.Forms.Button();
            this.lsvFile = new System.Windows.Forms.ListView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmnuThumbnail = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.smnuCancella = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlFilePath.SuspendLayout();
            this.cmnuThumbnail.SuspendLayout();
            this.SuspendLayout();
            //
            // pnlFilePath
            //
            this.pnlFilePath.Controls.Add(this.txtPath);
            this.pnlFilePath.Controls.Add(this.btnSfoglia);
            this.pnlFilePath.Controls.Add(this.btnAggiorna);
            this.pnlFilePath.Controls.Add(this.btnApri);
            this.pnlFilePath.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFilePath.Location = new System.Drawing.Point(0, 0);
            this.pnlFilePath.Name = "pnlFilePath";
            this.pnlFilePath.Size = new System.Drawing.Size(207, 21);
            this.pnlFilePath.TabIndex = 27;
            //
            // txtPath
            //
            this.txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtPath.Location = new System.Drawing.Point(3, 4);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(124, 13);
            this.txtPath.TabIndex = 1;
            this.txtPath.TextChanged += new System.EventHandler(this.txtPath_TextChanged);
            //
            // btnSfoglia
            //
            this.btnSfoglia.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSfoglia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSfoglia.Location = new System.Drawing.Point(129, 0);
            this.btnSfoglia.Name = "btnSfoglia";
            this.btnSfoglia.Size = new System.Drawing.Size(26, 21);
            this.btnSfoglia.TabIndex = 2;
            this.btnSfoglia.Text = "...";
            this.toolTip1.SetToolTip(this.btnSfoglia, "Sfoglia");
            this.btnSfoglia.UseVisualStyleBackColor = true;
            this.btnSfoglia.Click += new System.EventHandler(this.btnSfoglia_Click);
            //
            // btnAggiorna
            //
            this.btnAggiorna.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAggiorna.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAggiorna.Image = ((System.Drawing.Image)(resources.GetObject("btnAggiorna.Image")));
            this.btnAggiorna.Location = new System.Drawing.Point(155, 0);
            this.btnAggiorna.Name = "btnAggiorna";
            this.btnAggiorna.Size = new System.Drawing.Size(26, 21);
            this.btnAggiorna.TabIndex = 3;
            this.toolTip1.SetToolTip(this.btnAggiorna, "Aggiorna");
            this.btnAggiorna.UseVisualStyleBackColor = true;
            this.btnAggiorna.Click += new System.EventHandler(this.btnAggiorna_Click);
            //
            // btnApri
            //
            this.btnApri.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnApri.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnApri.Image = ((System.Drawing.Image)(resources.GetObject("btnApri.Image")));
            this.btnApri.Location = new System.Drawing.Point(181, 0);
            this.btnApri.Name = "btnApri";
            this.btnApri.Size = new System.Drawing.Size(26, 21);
            this.btnApri.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnApri, "Apri cartella");
            this.btnApri.UseVisualStyleBackColor = true;
            this.btnApri.Click += new System.EventHandler(this.btnApri_Click);
            //
            // lsvFile
            //
            this.lsvFile.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lsvFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsvFile.GridLines = true;
            this.lsvFile.HideSelection = false;
            this.lsvFile.LargeImageList = this.imageList1;
            this.lsvFile.Location = new System.Drawing.Point(0, 21);
            this.lsvFile.MultiSelect = false;
            this.lsvFile.Name = "lsvFile";
            this.lsvFile.Size = new System.Drawing.Size(207, 310);
            this.lsvFile.TabIndex = 28;
            this.lsvFile.UseCompatibleStateImageBehavior = false;
            this.lsvFile.View = System.Windows.Forms.View.Tile;
            this.lsvFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lsvFile_MouseClick);
            this.lsvFile.Click += new System.EventHandler(this.lsvFile_Click);
            //
            // imageList1
            //
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            //
            // cmnuThumbnail
            //
            this.cmnuThumbnail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.smnuCancella});
            this.cmnuThumbnail.Name = "cmnuThumbnail";
            this.cmnuThumbnail.Size = new System.Drawing.Size(126, 26);
            //
            // smnuCancella
            //
            this.smnuCancella.Image = ((System.Drawing.Image)(resources.GetObject("smnuCancella.Image")));
            this.smnuCancella.Name = "smnuCancella";
            this.smnuCancella.Size = new System.Drawing.Size(125, 22);
            this.smnuCancella.Text = "Cancella";
            //
            // irdThumbnail
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lsvFile);
            this.Controls.Add(this.pnlFilePath);
            this.Name = "irdThumbnail";
            this.Size = new System.Drawing.Size(207, 331);
            this.pnlFilePath.ResumeLayout(false);
            this.pnlFilePath.PerformLayout();
            this.cmnuThumbnail.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }

}
