/*
 * Extends the base image tool strip with open, save, undo, redo and zoom controls that act on the
 * inherited imgBox. The constructor starts with everything except Open disabled. When the base
 * reports a new image box, the strip listens to that box's ImageChanged event and re-enables save,
 * zoom, undo and redo from the box's current bitmap and stacks. Zoom choices, whether picked from
 * the list or typed, go through ImpostaZoom, which turns the text into a percentage for the box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    public class irdImageToolStripFile : irdImageToolStripStd
    {
        #region "dichiarazioni"
            private OpenFileDialog openFileDialog1;
            private SaveFileDialog saveFileDialog1;
            protected ToolStripButton sbtnApri;
            protected ToolStripButton sbtnSalva;
            private ToolStripSeparator sSeparatore1;
            private ToolStripButton sbtnAnnulla;
            private ToolStripButton sbtnRipeti;
            private ToolStripComboBox scmbZoom;
            private ToolStripSeparator sSeparatore2;
            private ToolStripLabel slblZoom;
        #endregion

        #region "InitializeComponent"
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
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(irdImageToolStripFile));
                this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                this.sbtnApri = new System.Windows.Forms.ToolStripButton();
                this.sbtnSalva = new System.Windows.Forms.ToolStripButton();
                this.sSeparatore1 = new System.Windows.Forms.ToolStripSeparator();
                this.sbtnAnnulla = new System.Windows.Forms.ToolStripButton();
                this.sbtnRipeti = new System.Windows.Forms.ToolStripButton();
                this.scmbZoom = new System.Windows.Forms.ToolStripComboBox();
                this.sSeparatore2 = new System.Windows.Forms.ToolStripSeparator();
                this.slblZoom = new System.Windows.Forms.ToolStripLabel();
                this.SuspendLayout();
                // 
                // openFileDialog1
                // 
                this.openFileDialog1.FileName = "openFileDialog1";
                // 
                // sbtnApri
                // 
                this.sbtnApri.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                this.sbtnApri.Image = ((System.Drawing.Image)(resources.GetObject("sbtnApri.Image")));
                this.sbtnApri.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.sbtnApri.Name = "sbtnApri";
                this.sbtnApri.Size = new System.Drawing.Size(23, 22);
                this.sbtnApri.ToolTipText = "Apri";
                // 
                // sbtnSalva
                // 
                this.sbtnSalva.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                this.sbtnSalva.Image = ((System.Drawing.Image)(resources.GetObject("sbtnSalva.Image")));
                this.sbtnSalva.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.sbtnSalva.Name = "sbtnSalva";
                this.sbtnSalva.Size = new System.Drawing.Size(23, 22);
                this.sbtnSalva.ToolTipText = "Salva";
                // 
                // sSeparatore1
                // 
                this.sSeparatore1.Name = "sSeparatore1";
                this.sSeparatore1.Size = new System.Drawing.Size(6, 25);
                // 
                // sbtnAnnulla
                // 
                this.sbtnAnnulla.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                this.sbtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("sbtnAnnulla.Image")));
                this.sbtnAnnulla.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.sbtnAnnulla.Name = "sbtnAnnulla";
                this.sbtnAnnulla.Size = new System.Drawing.Size(23, 22);
                this.sbtnAnnulla.ToolTipText = "Annulla";
                // 
                // sbtnRipeti
                // 
                this.sbtnRipeti.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                this.sbtnRipeti.Image = ((System.Drawing.Image)(resources.GetObject("sbtnRipeti.Image")));
                this.sbtnRipeti.ImageTransparentColor = System.Drawing.Color.Magenta;
                this.sbtnRipeti.Name = "sbtnRipeti";
                this.sbtnRipeti.Size = new System.Drawing.Size(23, 20);
                this.sbtnRipeti.ToolTipText = "Ripeti";
                // 
                // scmbZoom
                // 
                this.scmbZoom.Items.AddRange(new object[] {
            "25%",
            "50%",
            "100%",
            "200%",
            "400%",
            "Adatta"});
                this.scmbZoom.Name = "scmbZoom";
                this.scmbZoom.Size = new System.Drawing.Size(121, 21);
                this.scmbZoom.ToolTipText = "Zoom";
                // 
                // sSeparatore2
                // 
                this.sSeparatore2.Name = "sSeparatore2";
                this.sSeparatore2.Size = new System.Drawing.Size(6, 6);
                // 
                // slblZoom
                // 
                this.slblZoom.Image = ((System.Drawing.Image)(resources.GetObject("slblZoom.Image")));
                this.slblZoom.Name = "slblZoom";
                this.slblZoom.Size = new System.Drawing.Size(16, 16);
                // 
                // irdImageToolStripFile
                // 
                this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbtnApri,
            this.sbtnSalva,
            this.sSeparatore1,
            this.sbtnAnnulla,
            this.sbtnRipeti,
            this.sSeparatore2,
            this.slblZoom,
            this.scmbZoom});
                this.ResumeLayout(false);

            }
        #endregion

        #region"costruttore"

        public irdImageToolStripFile()
        {
            InitializeComponent();

            sbtnSalva.Enabled = false;
            slblZoom.Enabled = false;
            scmbZoom.Enabled = false;
            sbtnAnnulla.Enabled = false;
            sbtnRipeti.Enabled = false;
            // Set before the SelectedIndexChanged handler is attached, so this initial choice of
            // 100% does not run ImpostaZoom.
            scmbZoom.SelectedIndex = 2;

            sbtnApri.Click += new EventHandler(sbtnApri_Click);
            sbtnSalva.Click += new EventHandler(sbtnSalva_Click);
            sbtnAnnulla.Click += new EventHandler(sbtnAnnulla_Click);
            sbtnRipeti.Click += new EventHandler(sbtnRipeti_Click);

            scmbZoom.SelectedIndexChanged += new EventHandler(scmbZoom_SelectedIndexChanged);
            // Validated covers text typed into the box, which need not change the selected index.
            scmbZoom.Validated += new EventHandler(scmbZoom_Validated);

            this.ImageBoxChanged += new ImageBoxChangeEventHandler(irdImageToolStripFile_ImageBoxChanged);
        }
        #endregion

        #region "funzioni"

        private void scmbZoom_Validated(object sender, EventArgs e)
        {
            this.ImpostaZoom();
        }

        private void scmbZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means no list item is selected; typed text is handled on Validated
            // instead.
            if (scmbZoom.SelectedIndex >= 0)
            {
                this.ImpostaZoom();
            }
        }

        private void ImpostaZoom()
        {
            // 'Adatta', in any case, asks the box for its fit zoom and shows it as a percentage
            // entry. The entry is added to the list the first time that value appears, so a fit
            // value of 37 shows and stores 37%.
            if (scmbZoom.Text.ToLower() == "adatta")
            {
                string strZoom = this.imgBox.ZoomAdatta().ToString() + "%";
                if (scmbZoom.Items.IndexOf(strZoom) == -1)
                {
                    scmbZoom.Items.Add(strZoom);
                }
                scmbZoom.Text = strZoom;
            }
            else
            {
                double dZoom = 0;
                // The percent sign is stripped before parsing, and text that fails to parse, or 0,
                // falls back to 100, so "200%" gives 200 and "abc" gives 100.
                double.TryParse(scmbZoom.Text.Replace("%", ""), out dZoom);
                if (dZoom == 0) dZoom = 100;
                imgBox.Zoom = (float)dZoom;
            }
        }

        private void irdImageToolStripFile_ImageBoxChanged(object sender, EventArgs e)
        {
            // Runs whenever the base replaces its image box, so the refresh below follows the box
            // currently in use.
            imgBox.ImageChanged += new irdImageBox.ImageChangedEventHandler(imgBox_ImageChanged);
        }

        private void imgBox_ImageChanged(object sender, EventArgs e)
        {
            // Save and zoom need an actual bitmap; undo and redo below need a bitmap holder and a
            // non-empty stack, and their tooltips name the step taken from that stack.
            if ((imgBox.IrdBitmap != null) && (imgBox.IrdBitmap.Bitmap != null))
            {
                sbtnSalva.Enabled = true;
                slblZoom.Enabled = true;
                scmbZoom.Enabled = true;
            }
            else
            {
                sbtnSalva.Enabled = false;
                slblZoom.Enabled = false;
                scmbZoom.Enabled = false;
            }

            // stack annulla
            if ((imgBox.IrdBitmap != null) && (imgBox.StackAnnullaCount > 0))
            {
                sbtnAnnulla.Enabled = true;
                sbtnAnnulla.ToolTipText = "Annulla " + imgBox.StackAnnullaText;
            }
            else
            {
                sbtnAnnulla.Enabled = false;
                sbtnAnnulla.ToolTipText = "Annulla";
            }

            // stack ripeti
            if ((imgBox.IrdBitmap != null) && (imgBox.StackRipetiCount > 0))
            {
                sbtnRipeti.Enabled = true;
                sbtnRipeti.ToolTipText = "Ripeti " + imgBox.StackRipetiText;
            }
            else
            {
                sbtnRipeti.Enabled = false;
                sbtnRipeti.ToolTipText = "Ripeti";
            }
        }

        private void sbtnRipeti_Click(object sender, EventArgs e)
        {
            imgBox.Ripeti();
        }

        private void sbtnAnnulla_Click(object sender, EventArgs e)
        {
            imgBox.Annulla();
        }

        private void sbtnApri_Click(object o, EventArgs e)
        {
            try
            {
                // Errors from opening are reported instead of propagating out of the click
                // handler.
                imgBox.ApriRaster();
            }
            catch (Exception ee)
            {
                SelreLin.clsGestioneErrori.Errore(ee);
            }
        }

        private void sbtnSalva_Click(object o, EventArgs e)
        {
            imgBox.SalvaRaster();
        }
        #endregion
    }
}
