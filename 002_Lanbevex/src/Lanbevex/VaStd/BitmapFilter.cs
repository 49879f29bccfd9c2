using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Lanbevex.VaStd
{
    /// <summary>
    /// Pesi di una convoluzione 3x3: Pixel è il peso del punto centrale, Offset si somma al
    /// risultato.
    /// </summary>
    public class ConvMatrix
    {
        public int TopLeft = 0, TopMid = 0, TopRight = 0;
        public int MidLeft = 0, Pixel = 1, MidRight = 0;
        public int BottomLeft = 0, BottomMid = 0, BottomRight = 0;
        public int Offset = 0;
    }

    public class BitmapFilter
    {
        /// <summary>
        /// Applies the matrix in place to each colour channel of the inner pixels, reading the
        /// neighbours from the original values; each result is clamped to 0..255. The one-pixel
        /// border and the alpha channel are left as they are.
        /// </summary>
        public static bool Conv3x3(Bitmap b, ConvMatrix m)
        {
            Rectangle r = new Rectangle(0, 0, b.Width, b.Height);
            BitmapData bmData = b.LockBits(r, ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int stride = bmData.Stride;
            byte[] src = new byte[stride * b.Height];
            Marshal.Copy(bmData.Scan0, src, 0, src.Length);
            byte[] dst = (byte[])src.Clone();
            int[] pesi = { m.TopLeft, m.TopMid, m.TopRight, m.MidLeft, m.Pixel, m.MidRight, m.BottomLeft, m.BottomMid, m.BottomRight };

            for (int y = 1; y < b.Height - 1; y++)
            {
                for (int x = 1; x < b.Width - 1; x++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        int somma = m.Offset;
                        for (int k = 0; k < 9; k++)
                            somma += pesi[k] * src[(y + k / 3 - 1) * stride + (x + k % 3 - 1) * 4 + c];
                        dst[y * stride + x * 4 + c] = (byte)Math.Min(255, Math.Max(0, somma));
                    }
                }
            }

            Marshal.Copy(dst, 0, bmData.Scan0, dst.Length);
            b.UnlockBits(bmData);
            return true;
        }
    }
}
