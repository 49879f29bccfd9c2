using System.Windows.Forms;

namespace MivaLor
{
    public delegate void BoolValueChangedEventHandler(object sender, BoolValueChangedEventArgs e);
    /// <summary>
    /// Size modes offered for the picture box, named as they stand.
    /// </summary>
    public enum AsPictureBoxSizeMode { Normale, Centra, Adatta, Strech };
}
