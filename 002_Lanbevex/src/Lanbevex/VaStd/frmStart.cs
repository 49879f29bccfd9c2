using System.Drawing;
using System.Windows.Forms;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Finestra di avvio, mostrata da Main durante il controllo della licenza e chiusa quando la
    /// finestra principale è caricata.
    /// </summary>
    public class frmStart : Form
    {
        public frmStart()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Color.White;
            ClientSize = new Size(400, 150);
            Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "lanbevex | eXtraVision" });
        }
    }
}
