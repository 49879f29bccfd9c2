using System;
using System.Drawing;

namespace MivaLor
{
	/// <summary>
	/// Conversione di un colore in tonalità, saturazione e luminosità (HSL) e ritorno, usata dalle
	/// sfumature di AsColor.
	/// </summary>
	public class RGBHSL
	{
		/// <summary>
		/// Multiplies the luminance by the factor, clamped to 0..1; hue, saturation and alpha stay.
		/// </summary>
		public static Color ModifyBrightness(Color c, double brightness)
		{
			double h = c.GetHue() / 360.0;
			double s = c.GetSaturation();
			double l = Math.Min(1, Math.Max(0, c.GetBrightness() * brightness));

			double q = l < 0.5 ? l * (1 + s) : l + s - l * s;
			double p = 2 * l - q;
			return Color.FromArgb(c.A, Canale(p, q, h + 1.0 / 3), Canale(p, q, h), Canale(p, q, h - 1.0 / 3));
		}

		private static int Canale(double p, double q, double t)
		{
			if (t < 0) t += 1;
			if (t > 1) t -= 1;
			double v;
			if (t < 1.0 / 6) v = p + (q - p) * 6 * t;
			else if (t < 0.5) v = q;
			else if (t < 2.0 / 3) v = p + (q - p) * (2.0 / 3 - t) * 6;
			else v = p;
			return (int)Math.Round(v * 255);
		}
	}
}
