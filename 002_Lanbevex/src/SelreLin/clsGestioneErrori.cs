using System;
using System.Windows.Forms;

namespace SelreLin
{
    /// <summary>
    /// Segnalazione comune degli errori: mostra il messaggio dell'eccezione.
    /// </summary>
    public class clsGestioneErrori
    {
        public static void Errore(Exception err)
        {
            MessageBox.Show(err.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
