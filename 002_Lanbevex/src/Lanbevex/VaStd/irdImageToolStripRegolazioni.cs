/*
 * Provides a toolbar of image adjustments that act on the image box held by the base class
 * (imgBox): a grayscale button, a black-and-white button, brightness and contrast bars driven by
 * mouse drags, and a color swatch picked through a color dialog. The two progress bars behave as
 * sliders. A press sets the shared field sm, each move while pressed sets the bar's value from the
 * cursor X, and the release applies the bar's offset from its centre to the image and snaps the
 * bar back to centre. A toggle button decides whether the black-and-white and contrast filters
 * receive the swatch color or a fixed value. Whenever the base class reports a new image box, that
 * box's fore color is mirrored into the swatch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Lanbevex.VaStd
{
    public class irdImageToolStripRegolazioni : irdImageToolStripStdTool 
    {
        /// <summary>
        /// One field serves both bars: Premuto after a press, Trascinamento once the mouse moves
        /// while pressed, Normale after release.
        /// </summary>
        private StatoMouse sm;

        public irdImageToolStripRegolazioni()
            : base()
        {
            InitializeComponent();
            spbrLuminosita.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            spbrContrasto.ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // Handlers go on the inner ProgressBar control, so e.X in the handlers is measured
            // from that control's left edge, which is what RegolaBarraLuminosita and
            // RegolaBarraContrasto expect.
            spbrLuminosita.ProgressBar.MouseUp += new System.Windows.Forms.MouseEventHandler(spbrLuminosita_MouseUp);
            spbrLuminosita.ProgressBar.MouseMove += new System.Windows.Forms.MouseEventHandler(spbrLuminosita_MouseMove);
            spbrLuminosita.ProgressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(spbrLuminosita_MouseDown);
            spbrContrasto.ProgressBar.MouseUp += new System.Windows.Forms.MouseEventHandler(spbrContrasto_MouseUp);
            spbrContrasto.ProgressBar.MouseMove += new System.Windows.Forms.MouseEventHandler(spbrContrasto_MouseMove);
            spbrContrasto.ProgressBar.MouseDown += new System.Windows.Forms.MouseEventHandler(spbrContrasto_MouseDown);
            sbtnScalaDiGrigi.Click += new EventHandler(sbtnScalaDiGrigi_Click);
            spicColore.PictureBox.Click += new EventHandler(spicColore_Click);
            sbtnBiancoNero.Click += new EventHandler(sbtnBiancoNero_Click);
            sbtnUsaColore.Click += new EventHandler(sbtnUsaColore_Click);
            // Setting Checked in code does not raise Click, so sbtnUsaColore_Click does not run
            // for this initial state.
            sbtnUsaColore.Checked = true;
            // The fore-color subscription is made in this handler rather than here, so it attaches
            // to whichever image box is current when the box changes.
            this.ImageBoxChanged += new irdImageToolStripStd.ImageBoxChangeEventHandler(irdImageToolStripRegolazioni_ImageBoxChanged);
        }

        private void sbtnBiancoNero_Click(object sender, EventArgs e)
        {
            // With the color option on, the swatch's red, green and blue components are passed;
            // otherwise a fixed mid-gray of 128 for each component is used.
            if (sbtnUsaColore.Checked)
            {
                this.imgBox.BiancoNero(spicColore.BackColor.R, spicColore.BackColor.G, spicColore.BackColor.B);
            }
            else
            {
                this.imgBox.BiancoNero(128, 128, 128);
            }
        }

        private void sbtnUsaColore_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked before Click runs, so this reads the new
            // state: checked clears the overlay and enables the swatch, unchecked covers it with
            // the first image of imlImmagini and disables it.
            if (sbtnUsaColore.Checked)
            {
                spicColore.PictureBox.Image = null;
                spicColore.PictureBox.Enabled = true;
            }
            else
            {
                spicColore.PictureBox.Image = imlImmagini.Images[0];
                spicColore.PictureBox.Enabled = false;
            }
        }

        private void spicColore_Click(object sender, EventArgs e)
        {
            using (System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog())
            {
                // The dialog opens on the current swatch color, and only OK writes a new color
                // back, so Cancel leaves the swatch unchanged.
                cd.Color = spicColore.PictureBox.BackColor;
                if(cd.  ShowDialog()== System.Windows.Forms.DialogResult .OK )
                {
                    spicColore.PictureBox.BackColor = cd .Color;
                }
            }
        }

        private void irdImageToolStripRegolazioni_ImageBoxChanged(object sender, EventArgs e)
        {
            this.imgBox.ForeColorChanged += new EventHandler(imgBox_ForeColorChanged);
        }

        private void imgBox_ForeColorChanged(object sender, EventArgs e)
        {
            this.spicColore.BackColor = this.imgBox.ForeColor;
        }

        private void sbtnScalaDiGrigi_Click(object sender, EventArgs e)
        {
            this.imgBox.ScalaDiGrigi();
        }

        private void spbrLuminosita_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Moves count only after a press on a bar; the first such move turns Premuto into
            // Trascinamento.
            if (sm == StatoMouse.Premuto || sm == StatoMouse.Trascinamento)
            {
                RegolaBarraLuminosita(e.X);
                sm = StatoMouse.Trascinamento;
            }
        }

        private void spbrLuminosita_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sm == StatoMouse.Premuto || sm == StatoMouse.Trascinamento)
            {
                // The release position is applied too, so a plain click without dragging still
                // sets the bar from where it was clicked.
                RegolaBarraLuminosita(e.X);
                
            }
            sm = StatoMouse.Normale;
            // The bar runs 0 to 512 with its centre at 256, so this passes a signed change from
            // -256 to +256; releasing at value 384 calls Luminosita(128). With no press seen, the
            // bar is still at 256 and 0 is passed.
            this.imgBox.Luminosita(spbrLuminosita.Value - 256);
            // Resetting to the centre makes every drag a relative adjustment applied to the
            // current image.
            spbrLuminosita.Value = 256;
        }

        private void spbrLuminosita_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            sm = StatoMouse.Premuto;
        }

        private void RegolaBarraLuminosita(int v)
        {
            // Scales the pixel X to the bar range in integer arithmetic: with Maximum 512 and
            // width 100, X = 75 gives 75 * 512 / 100 = 384. A result outside Minimum..Maximum,
            // from dragging past an edge, is skipped and the bar keeps its last value.
            int c = v * spbrLuminosita.Maximum / spbrLuminosita.Width;
            if (c >= spbrLuminosita.Minimum && c <= spbrLuminosita.Maximum)
            {
                spbrLuminosita.Value = c;
            }
        }

        private void spbrContrasto_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sm == StatoMouse.Premuto || sm == StatoMouse.Trascinamento)
            {
                RegolaBarraContrasto(e.X);
                sm = StatoMouse.Trascinamento;
            }
        }

        private void spbrContrasto_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (sm == StatoMouse.Premuto || sm == StatoMouse.Trascinamento)
            {
                RegolaBarraContrasto(e.X);
                
            }
            sm = StatoMouse.Normale;
            // The bar runs 0 to 200 centred on 100, so the change spans -100 to +100; releasing at
            // value 150 passes 50, together with the swatch color when the color option is on.
            if (sbtnUsaColore.Checked)
                this.imgBox.Contrasto(spbrContrasto.Value - 100, spicColore.BackColor.R, spicColore.BackColor.G, spicColore.BackColor.B);
            else
                this.imgBox.Contrasto(spbrContrasto.Value - 100);
            // Back to centre so the next drag is again relative.
            spbrContrasto.Value = 100;
        }

        private void spbrContrasto_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            sm = StatoMouse.Premuto;
        }

        private void RegolaBarraContrasto(int v)
        {
            // Same scaling as for brightness with Maximum 200: X = 25 on a 100-pixel bar gives 25
            // * 200 / 100 = 50, which becomes a contrast change of -50 on release.
            int c = v * spbrContrasto.Maximum / spbrContrasto.Width;
            if (c >= spbrContrasto.Minimum && c <= spbrContrasto.Maximum)
            {
                spbrContrasto.Value = c;
            }
        }

        #region Codice generato da Progettazione componenti

        /// <summary> 
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>  
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container, which owns imlImmagini, is disposed here;
            // the rest is left to the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Progettazione componenti

        /// <summary> 
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare 
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(irdImageToolStripRegolazioni));
            this.spbrLuminosita = new System.Windows.Forms.ToolStripProgressBar();
            this.slblLuminosità = new System.Windows.Forms.ToolStripLabel();
            this.sbtnScalaDiGrigi = new System.Windows.Forms.ToolStripButton();
            this.slblContrasto = new System.Windows.Forms.ToolStripLabel();
            this.spbrContrasto = new System.Windows.Forms.ToolStripProgressBar();
            this.spicColore = new irdToolStripPicture();
            this.sbtnUsaColore = new System.Windows.Forms.ToolStripButton();
            this.sSeparatore1 = new System.Windows.Forms.ToolStripSeparator();
            this.imlImmagini = new System.Windows.Forms.ImageList(this.components);
            this.sbtnBiancoNero = new System.Windows.Forms.ToolStripButton();
            this.sSeparatore2 = new System.Windows.Forms.ToolStripSeparator();
            this.sSeparatore3 = new System.Windows.Forms.ToolStripSeparator();
            this.sSeparatore4 = new System.Windows.Forms.ToolStripSeparator();
            this.SuspendLayout();
            // 
            // spbrLuminosita
            // 
            this.spbrLuminosita.Enabled = false;
            this.spbrLuminosita.Maximum = 512;
            this.spbrLuminosita.Name = "spbrLuminosita";
            this.spbrLuminosita.Size = new System.Drawing.Size(100, 15);
            this.spbrLuminosita.Step = 1;
            this.spbrLuminosita.ToolTipText = "Regola luminosità";
            this.spbrLuminosita.Value = 256;
            // 
            // slblLuminosità
            // 
            this.slblLuminosità.Enabled = false;
            this.slblLuminosità.Image = ((System.Drawing.Image)(resources.GetObject("slblLuminosità.Image")));
            this.slblLuminosità.Name = "slblLuminosità";
            this.slblLuminosità.Size = new System.Drawing.Size(16, 22);
            // 
            // sbtnScalaDiGrigi
            // 
            this.sbtnScalaDiGrigi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnScalaDiGrigi.Enabled = false;
            this.sbtnScalaDiGrigi.Image = ((System.Drawing.Image)(resources.GetObject("sbtnScalaDiGrigi.Image")));
            this.sbtnScalaDiGrigi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnScalaDiGrigi.Name = "sbtnScalaDiGrigi";
            this.sbtnScalaDiGrigi.Size = new System.Drawing.Size(23, 22);
            this.sbtnScalaDiGrigi.ToolTipText = "Filtro scala di grigi";
            // 
            // slblContrasto
            // 
            this.slblContrasto.Enabled = false;
            this.slblContrasto.Image = ((System.Drawing.Image)(resources.GetObject("slblContrasto.Image")));
            this.slblContrasto.Name = "slblContrasto";
            this.slblContrasto.Size = new System.Drawing.Size(16, 16);
            // 
            // spbrContrasto
            // 
            this.spbrContrasto.Enabled = false;
            this.spbrContrasto.Maximum = 200;
            this.spbrContrasto.Name = "spbrContrasto";
            this.spbrContrasto.Size = new System.Drawing.Size(100, 15);
            this.spbrContrasto.Step = 1;
            this.spbrContrasto.ToolTipText = "Regola contrasto";
            this.spbrContrasto.Value = 100;
            // 
            // spicColore
            // 
            this.spicColore.AutoSize = false;
            this.spicColore.Enabled = false;
            this.spicColore.Name = "spicColore";
            this.spicColore.Size = new System.Drawing.Size(21, 21);
            // 
            // sbtnUsaColore
            // 
            this.sbtnUsaColore.AutoSize = false;
            this.sbtnUsaColore.CheckOnClick = true;
            this.sbtnUsaColore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnUsaColore.Enabled = false;
            this.sbtnUsaColore.Image = ((System.Drawing.Image)(resources.GetObject("sbtnUsaColore.Image")));
            this.sbtnUsaColore.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnUsaColore.Name = "sbtnUsaColore";
            this.sbtnUsaColore.Size = new System.Drawing.Size(12, 20);
            this.sbtnUsaColore.Text = "toolStripButton1";
            this.sbtnUsaColore.ToolTipText = "Usa colore per i filtri";
            // 
            // sSeparatore1
            // 
            this.sSeparatore1.Name = "sSeparatore1";
            this.sSeparatore1.Size = new System.Drawing.Size(6, 25);
            // 
            // imlImmagini
            // 
            this.imlImmagini.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlImmagini.ImageStream")));
            this.imlImmagini.TransparentColor = System.Drawing.Color.Transparent;
            this.imlImmagini.Images.SetKeyName(0, "X.ico");
            // 
            // sbtnBiancoNero
            // 
            this.sbtnBiancoNero.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sbtnBiancoNero.Enabled = false;
            this.sbtnBiancoNero.Image = ((System.Drawing.Image)(resources.GetObject("sbtnBiancoNero.Image")));
            this.sbtnBiancoNero.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sbtnBiancoNero.Name = "sbtnBiancoNero";
            this.sbtnBiancoNero.Size = new System.Drawing.Size(23, 20);
            this.sbtnBiancoNero.ToolTipText = "Bianco e nero";
            // 
            // sSeparatore2
            // 
            this.sSeparatore2.Name = "sSeparatore2";
            this.sSeparatore2.Size = new System.Drawing.Size(6, 6);
            // 
            // sSeparatore3
            // 
            this.sSeparatore3.Name = "sSeparatore3";
            this.sSeparatore3.Size = new System.Drawing.Size(6, 6);
            // 
            // sSeparatore4
            // 
            this.sSeparatore4.Name = "sSeparatore4";
            this.sSeparatore4.Size = new System.Drawing.Size(6, 6);
            // 
            // irdImageToolStripRegolazioni
            // 
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sbtnScalaDiGrigi,
            this.sSeparatore1,
            this.slblLuminosità,
            this.spbrLuminosita,
            this.sSeparatore2,
            this.slblContrasto,
            this.spbrContrasto,
            this.sSeparatore3,
            this.sbtnBiancoNero,
            this.sSeparatore4,
            this.sbtnUsaColore,
            this.spicColore});
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.ToolStripProgressBar spbrLuminosita;
        private System.Windows.Forms.ToolStripLabel slblLuminosità;
        private System.Windows.Forms.ToolStripButton sbtnScalaDiGrigi;
        private System.Windows.Forms.ToolStripLabel slblContrasto;
        private System.Windows.Forms.ToolStripProgressBar spbrContrasto;
        /// <summary>
        /// The swatch whose BackColor supplies the color passed to the black-and-white and contrast
        /// filters.
        /// </summary>
        private irdToolStripPicture spicColore;
        private System.Windows.Forms.ToolStripButton sbtnUsaColore;
        private System.Windows.Forms.ToolStripSeparator sSeparatore1;
        /// <summary>
        /// Holds the image placed over the swatch while the color option is off.
        /// </summary>
        private System.Windows.Forms.ImageList imlImmagini;
        private System.Windows.Forms.ToolStripButton sbtnBiancoNero;
        private System.Windows.Forms.ToolStripSeparator sSeparatore2;
        private System.Windows.Forms.ToolStripSeparator sSeparatore3;
        private System.Windows.Forms.ToolStripSeparator sSeparatore4;

        #endregion

    }
}
