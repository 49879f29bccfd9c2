/*
 * A dialog base with a bottom-docked button panel. Its Chiudi button closes the dialog with
 * DialogResult.Cancel. The panel, button and click handler are protected, so derived dialogs can
 * add buttons and override the click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Finestra di dialogo con la barra dei pulsanti in basso e il pulsante Chiudi.
    /// </summary>
    public class frmStdChiudi : Form
    {
        protected Panel pnlPulsanti;
        protected Button btnChiudi;

        public frmStdChiudi()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pnlPulsanti = new Panel();
            this.btnChiudi = new Button();
            this.pnlPulsanti.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPulsanti
            // 
            this.pnlPulsanti.Controls.Add(this.btnChiudi);
            this.pnlPulsanti.Dock = DockStyle.Bottom;
            this.pnlPulsanti.Name = "pnlPulsanti";
            this.pnlPulsanti.Size = new Size(292, 26);
            // 
            // btnChiudi
            // 
            this.btnChiudi.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnChiudi.FlatStyle = FlatStyle.Flat;
            this.btnChiudi.Location = new Point(214, 1);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new Size(75, 23);
            this.btnChiudi.Text = "Chiudi";
            this.btnChiudi.Click += new EventHandler(this.btnChiudi_Click);
            // 
            // frmStdChiudi
            // 
            this.ClientSize = new Size(292, 166);
            this.Controls.Add(this.pnlPulsanti);
            this.StartPosition = FormStartPosition.CenterParent;
            this.pnlPulsanti.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected virtual void btnChiudi_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
