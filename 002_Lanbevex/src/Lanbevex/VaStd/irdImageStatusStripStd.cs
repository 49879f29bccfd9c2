using System;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Barra di stato legata a un irdImageBox, come irdImageToolStripStd per le barre degli
    /// strumenti: mostra la posizione del puntatore in pixel dell'immagine e l'avanzamento del
    /// conteggio.
    /// </summary>
    public class irdImageStatusStripStd : StatusStrip
    {
        protected internal irdImageBox imgBox;
        private ToolStripStatusLabel slblPosizione = new ToolStripStatusLabel();
        private ToolStripProgressBar spbAvanzamento = new ToolStripProgressBar();

        public irdImageStatusStripStd()
        {
            spbAvanzamento.Visible = false;
            Items.AddRange(new ToolStripItem[] { slblPosizione, spbAvanzamento });
        }

        [System.ComponentModel.DefaultValue(null)]
        [System.ComponentModel.Category("lanbevex")]
        public irdImageBox IrdImageBox
        {
            get
            {
                return imgBox;
            }
            set
            {
                imgBox = value;
                imgBox.ImageMouseMove += new irdImageBox.ImageMouseMoveEventHandler(imgBox_ImageMouseMove);
                imgBox.AdvancedStep += new irdImageBox.AdvancedStepEventHandler(imgBox_AdvancedStep);
                imgBox.AdvancedCompleted += new irdImageBox.AdvancedCompletedEventHandler(imgBox_AdvancedCompleted);
            }
        }

        private void imgBox_ImageMouseMove(object sender, MouseEventArgs e)
        {
            // The same rule the box uses for its tools: screen pixels times 100 over the zoom.
            slblPosizione.Text = "x: " + (int)(e.X * 100 / imgBox.Zoom) + "  y: " + (int)(e.Y * 100 / imgBox.Zoom);
        }

        private void imgBox_AdvancedStep(object sender, AdvancedStepEventArgs e)
        {
            spbAvanzamento.Visible = true;
            spbAvanzamento.Value = (int)Math.Min(100, e.PercentualeAvanzamento);
        }

        private void imgBox_AdvancedCompleted(object sender, EventArgs e)
        {
            spbAvanzamento.Value = 0;
            spbAvanzamento.Visible = false;
        }
    }
}
