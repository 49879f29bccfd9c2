using System;
using System.Drawing;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Finestra di dialogo con i pulsanti OK e Chiudi: OK la chiude con DialogResult.OK, Chiudi
    /// con DialogResult.Cancel.
    /// </summary>
    public class frmStdOkAnnulla : frmStdChiudi
    {
        protected Button btnOk;

        public frmStdOkAnnulla()
        {
            this.btnOk = new Button();
            this.btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Location = new Point(136, 1);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.pnlPulsanti.Controls.Add(this.btnOk);
        }

        protected virtual void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
