/*
 * Adds a colour tool to the shared image box: a toggle button starts or stops colour picking on
 * the box. When the pick completes, the colour at the box's second point fills the swatch and
 * becomes the box's ForeColor. Clicking the swatch opens a colour dialog for it. The state handler
 * is attached whenever the base toolbar reports a new image box.
 */
#region Using directives

using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;

#endregion

namespace Lanbevex.VaStd
{
    public class irdImageToolStripColori : Lanbevex.VaStd.irdImageToolStripStdTool
    {
        private ToolStripButton sbtnPrelevaColore;
        private irdToolStripPicture spicColore;

        public irdImageToolStripColori()
            : base()
        {
            InitializeComponent();

            sbtnPrelevaColore.Click += new EventHandler(sbtnPrelevaColore_Click);
            spicColore.PictureBox.Click += new EventHandler(spicColore_Click);
            this.ImageBoxChanged += new irdImageToolStripStd.ImageBoxChangeEventHandler(irdImageToolStripColori_ImageBoxChanged);
        }


        private void spicColore_Click(object sender, EventArgs e)
        {
            using (ColorDialog oDlg = new ColorDialog())
            {
                oDlg.Color = spicColore.PictureBox.BackColor;
                if (oDlg.ShowDialog() == DialogResult.OK) spicColore.PictureBox.BackColor = oDlg.Color;
            }
        }

        void irdImageToolStripColori_ImageBoxChanged(object sender, EventArgs e)
        {
            // The handler is attached to whichever box imgBox refers to when the event fires.
            imgBox.StatoStrumentoChanged += new irdImageBox.StatoStrumentoChangedEventHandler(imgBox_StatoStrumentoChanged);
        }

        void imgBox_StatoStrumentoChanged(object sender, StatoStrumentoChangedEventArgs e)
        {
            // Any other active tool unchecks the button, so the toggle follows the image box's
            // real state.
            if (imgBox.StrumentoAttivo != irdPictureBoxStrumenti.PrelevaColore)
            {
                sbtnPrelevaColore.Checked = false;
                return;
            }

            // Only the Completo state reads a colour; intermediate states leave the swatch
            // unchanged.
            if (imgBox.StatoStrumento == irdPictureBoxStatiStrumento.Completo)
            {
                spicColore.BackColor = imgBox.GetColor(imgBox.PuntoSecondo);
                imgBox.ForeColor = spicColore.BackColor;
            }
        }

        void sbtnPrelevaColore_Click(object sender, EventArgs e)
        {
            // With CheckOnClick the state flips before Click is raised, so Checked means the user
            // has just turned picking on.
            if (sbtnPrelevaColore.CheckState == CheckState.Checked)
            {
                imgBox.AvviaPrelevaColore();
            }
            else
            {
                imgBox.FermaStrumento();
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(irdImageToolStripColori));
            this.sbtnPrelevaColore = new ToolStripButton();
            this.spicColore = new irdToolStripPicture();
            this.SuspendLayout();
            // 
            // sbtnPrelevaColore
            // 
            this.sbtnPrelevaColore.CheckOnClick = true;
            this.sbtnPrelevaColore.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.sbtnPrelevaColore.Enabled = false;
            this.sbtnPrelevaColore.Image = ((Image)(resources.GetObject("sbtnPrelevaColore.Image")));
            this.sbtnPrelevaColore.ImageTransparentColor = Color.Magenta;
            this.sbtnPrelevaColore.Name = "sbtnPrelevaColore";
            this.sbtnPrelevaColore.Size = new Size(23, 22);
            this.sbtnPrelevaColore.ToolTipText = "Preleva colore";
            // 
            // spicColore
            // 
            this.spicColore.Enabled = false;
            this.spicColore.Name = "spicColore";
            this.spicColore.Size = new Size(22, 22);
            // 
            // irdImageToolStripColori
            // 
            this.Items.AddRange(new ToolStripItem[] {
            this.sbtnPrelevaColore,
            this.spicColore});
            this.Text = "  x ";
            this.ResumeLayout(false);
        }

    }
}
