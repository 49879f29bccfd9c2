using System.Drawing;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// L'ellisse che irdImageBox disegna sull'immagine: una dimensione a zero prende il
    /// rettangolo trascinato, altrimenti è centrata sul punto di rilascio.
    /// </summary>
    public class irdOggettoEllisse
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;
        public string Nome = "";
        private Color foreColor = Color.Black;
        private Color fillColor = Color.Transparent;
        private byte alpha = 255;

        public irdOggettoEllisse()
        {
        }

        public irdOggettoEllisse(int Width, int Height, Color ForeColor, Color FillColor, byte Alpha, string Nome)
        {
            this.Width = Width;
            this.Height = Height;
            foreColor = ForeColor;
            fillColor = FillColor;
            alpha = Alpha;
            this.Nome = Nome;
        }

        /// <summary>
        /// Fills the ellipse with FillColor at Alpha, then outlines it with ForeColor.
        /// </summary>
        public void Disegna(Graphics g)
        {
            Rectangle r = new Rectangle(X, Y, Width, Height);
            using (Brush b = new SolidBrush(Color.FromArgb(alpha * fillColor.A / 255, fillColor)))
                g.FillEllipse(b, r);
            using (Pen p = new Pen(foreColor))
                g.DrawEllipse(p, r);
        }
    }
}
