/*
 * Extends a base image toolbar with two buttons. One is a toggle that starts or stops the mask
 * tool on imgBox, and the other crops the image to the mask. Whenever the base reports a new image
 * box, the constructor's handler subscribes to that box's tool-state changes. Each such change
 * re-derives whether cropping is allowed, which needs the mask tool to be active with its state
 * complete. It also unchecks the toggle when another tool takes over, so the buttons follow the
 * box instead of keeping state of their own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Lanbevex.VaStd
{
    public class irdImageToolStripTool1 : irdImageToolStripStdTool
    {
        #region Variabili interne e private
        private ToolStripButton sbtnMaschera;
        private ToolStripButton sbtnRigagliaMaschera;

        #endregion

        #region Costruttori e finalizzatori
        /// <summary>
        /// Costruttore standard
        /// </summary>
        public irdImageToolStripTool1()
        {
            InitializeComponent();
            sbtnMaschera.Click += new EventHandler(sbtnMaschera_Click);
            sbtnRigagliaMaschera.Click += new EventHandler(sbtnRigagliaMaschera_Click);
            sbtnRigagliaMaschera.EnabledChanged += new EventHandler(sbtnRigagliaMaschera_EnabledChanged);
            this.ImageBoxChanged += new irdImageToolStripStd.ImageBoxChangeEventHandler(irdImageToolStripTool1_ImageBoxChanged);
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

        #region AttivaPulsanteMascera
        /// <summary>
        /// Setting Checked from code raises no Click, so the handler is called directly to start
        /// the mask tool as a user click would.
        /// </summary>
        public void AttivaPulsanteMaschera()
        {
            sbtnMaschera.Checked = true;
            sbtnMaschera_Click(null, new EventArgs());
        }
        #endregion

        #region imgBox_StatoStrumentoChanged
        private void imgBox_StatoStrumentoChanged(object sender, StatoStrumentoChangedEventArgs e)
        {
            AbilitaPulsanteMaschera();

            // Unchecks the toggle once another tool is active, so the next click checks it again
            // and restarts the mask.
            if (imgBox.StrumentoAttivo != irdPictureBoxStrumenti.Maschera)
            {
                sbtnMaschera.Checked = false;
            }

        }
        #endregion

        #region irdImageToolStripTool1_ImageBoxChanged
        void irdImageToolStripTool1_ImageBoxChanged(object sender, EventArgs e)
        {
            imgBox.StatoStrumentoChanged += new irdImageBox.StatoStrumentoChangedEventHandler(imgBox_StatoStrumentoChanged);
        }
        #endregion

        #region AbilitaPulsanteMaschera
        private void AbilitaPulsanteMaschera()
        {
            if (imgBox.StrumentoAttivo == irdPictureBoxStrumenti.Maschera && imgBox.StatoStrumento==irdPictureBoxStatiStrumento.Completo)
            {
                sbtnRigagliaMaschera.Enabled = true;
            }
            else
            {
                sbtnRigagliaMaschera.Enabled = false;
            }
        }
        #endregion

        #region sbtnRigagliaMaschera_EnabledChanged
        /// <summary>
        /// Re-derives the value, so an outside change to Enabled is replaced by what the mask tool
        /// state allows.
        /// </summary>
        private void sbtnRigagliaMaschera_EnabledChanged(object sender, EventArgs e)
        {
            AbilitaPulsanteMaschera();
        }
        #endregion

        #region sbtnRigagliaMaschera_Click
        void sbtnRigagliaMaschera_Click(object sender, EventArgs e)
        {
            // Without a bitmap there is nothing to crop and the click does nothing; after
            // cropping, the tool is stopped.
            if (imgBox.IrdBitmap!=null)
            {
                this.Cursor=Cursors.WaitCursor;
                imgBox.Ritaglia();
                this.Cursor=Cursors.Default;
                imgBox.FermaStrumento();
            }
        }
        #endregion

        #region sbtnMaschera_Click
        void sbtnMaschera_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped the check state before Click is raised, so Checked
            // here means the user just switched the mask on.
            if (sbtnMaschera.CheckState == CheckState.Checked)
            {
                imgBox.AvviaMaschera();
            }
            else
            {
                imgBox.FermaStrumento();
            }
        }
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(irdImageToolStripTool1));
            this.sbtnMaschera = new System.Windows.Forms.ToolStripButton();
            this.sbtnRigagliaMaschera = new System.Windows.Forms.ToolStripButton();
            this.SuspendLayout();
            //
            // sbtnMaschera
            //
            this.sbtnMaschera.CheckOnClick = true;
            this.sbtnMaschera.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnMaschera.Enabled = false;
            this.sbtnMaschera.Image = ((System.Drawing.Image)(resources.GetObject("sbtnMaschera.Image")));
            this.sbtnMaschera.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnMaschera.Name = "sbtnMaschera";
            this.sbtnMaschera.Size = new System.Drawing.Size(23, 22);
            this.sbtnMaschera.ToolTipText = "Seleziona maschera";
            //
            // sbtnRigagliaMaschera
            //
            this.sbtnRigagliaMaschera.AutoSize = false;
            this.sbtnRigagliaMaschera.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnRigagliaMaschera.Enabled = false;
            this.sbtnRigagliaMaschera.Image = ((System.Drawing.Image)(resources.GetObject("sbtnRigagliaMaschera.Image")));
            this.sbtnRigagliaMaschera.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnRigagliaMaschera.Name = "sbtnRigagliaMaschera";
            this.sbtnRigagliaMaschera.Size = new System.Drawing.Size(21, 21);
            this.sbtnRigagliaMaschera.ToolTipText = "Ritaglia maschera";
            //
            // irdImageToolStripTool1
            //
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbtnMaschera,
            this.sbtnRigagliaMaschera});
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

    }

}
