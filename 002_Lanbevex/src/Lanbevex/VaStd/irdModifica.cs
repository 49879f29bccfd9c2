using System.Drawing;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Un passo della storia delle modifiche di irdBitmap: l'immagine com'era e la descrizione
    /// della modifica, mostrata nei tooltip di Annulla e Ripeti.
    /// </summary>
    public class irdModifica
    {
        private Bitmap immagine;
        private string tipo;

        public irdModifica(Bitmap Immagine, string Tipo)
        {
            immagine = Immagine;
            tipo = Tipo;
        }

        public Bitmap Immagine
        {
            get { return immagine; }
        }

        public string Tipo
        {
            get { return tipo; }
        }
    }
}
