/*
 * Derives lighter and darker shades of a window colour by passing fixed factors to
 * RGBHSL.ModifyBrightness, and converts hue, saturation and value to RGB. The two conversion
 * methods share the same sector algorithm: one returns floats scaled to 0–255, and the other
 * truncates them into a Color. Neither keeps state, so calls may come in any order.
 */
using System;
using System.Drawing;

namespace MivaLor
{
	/// <summary>
	/// Description résumée de AsColor.
	/// </summary>
	public class AsColor
	{
        #region Shared members

        public static Color GetColoreLuce(Color ColoreFinestra)
        {
            // Factor 1.3 is the largest of the four; 1.1, 0.9 and 0.7 give the milder highlight
            // and the two shadows.
            return RGBHSL.ModifyBrightness(ColoreFinestra, 1.3);
        }

        public static Color GetColoreLuceChiara(Color ColoreFinestra)
        {
            return RGBHSL.ModifyBrightness(ColoreFinestra, 1.1);
        }

        public static Color GetColoreOmbra(Color ColoreFinestra)
        {
            return RGBHSL.ModifyBrightness(ColoreFinestra, .9);
        }

        public static Color GetColoreOmbraScura(Color ColoreFinestra)
        {
            return RGBHSL.ModifyBrightness(ColoreFinestra, .7);
        }

        /// <summary>
        /// Expects h in degrees from 0 to 360, and s and v from 0 to 1. The out values come back as
        /// floats from 0 to 255 and are not rounded.
        /// </summary>
        public static void ConvertHSBToRGBValue(float h, float s, float v, out float r, out float g, out float b)
        {
            // Zero saturation means grey, so every channel equals v whatever the hue.
            if (s == 0) { 
                r = v;
                g = v;
                b = v;
            } else {
                float varH = h;

                // 360 is the same hue as 0. Without this, h/60 would give sector 6 and fall into
                // the black default.
                if (h == 360) 
                    varH = 0;

                varH /= 60;
                // varI picks one of six 60-degree sectors and varV1 is the position within it; for
                // h=90, varH=1.5, so varI=1 and varV1=0.5.
                int varI = (int)Math.Floor(varH);
                float varV1 = varH - varI;
                float varV2 = v * (1 - s);
                float varV3 = v * (1 - s * varV1);
                float varV4 = v * (1 - s * (1 - varV1));

                // Trace for h=90, s=1, v=1: varV2=0, varV3=0.5 and varV4=0.5, so case 1 gives
                // r=0.5, g=1, b=0, later scaled to 127.5, 255, 0.
                switch (varI) {
                    case 0:
                        r = v;
                        g = varV4;
                        b = varV2;
                        break;
                    case 1:
                        r = varV3;
                        g = v;
                        b = varV2;
                        break;
                    case 2:
                        r = varV2;
                        g = v;
                        b = varV4;
                        break;
                    case 3:
                        r = varV2;
                        g = varV3;
                        b = v;
                        break;
                    case 4:
                        r = varV4;
                        g = varV2;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = varV2;
                        b = varV3;
                        break;
                    // Negative hues, or hues above 360, land here and give black.
                    default:
                        r = 0;
                        g = 0;
                        b = 0;
                        break;
                }
                    
            }

            r = r * 255;
            g = g * 255;
            b = b * 255;
        }
		
        public static Color ConvertHSBToRGB(float h, float s, float v)
        {
            float r;
            float g;
            float b;

            if (s == 0)
            { // HSV values = From 0 to 1
                r = v;
                g = v;
                b = v;
            }
            else
            {
                float varH = h;

                if (h == 360)
                    varH = 0;

                varH /= 60;
                int varI = (int)Math.Floor(varH);
                float varV1 = varH - varI;
                float varV2 = v * (1 - s);
                float varV3 = v * (1 - s * varV1);
                float varV4 = v * (1 - s * (1 - varV1));

                switch (varI)
                {
                    case 0:
                        r = v;
                        g = varV4;
                        b = varV2;
                        break;
                    case 1:
                        r = varV3;
                        g = v;
                        b = varV2;
                        break;
                    case 2:
                        r = varV2;
                        g = v;
                        b = varV4;
                        break;
                    case 3:
                        r = varV2;
                        g = varV3;
                        b = v;
                        break;
                    case 4:
                        r = varV4;
                        g = varV2;
                        b = v;
                        break;
                    case 5:
                        r = v;
                        g = varV2;
                        b = varV3;
                        break;
                    default:
                        r = 0;
                        g = 0;
                        b = 0;
                        break;
                }

            }
            // The int casts truncate, so 127.5 becomes 127. Channels outside 0–255, from s or v
            // outside 0–1, make Color.FromArgb throw.
            return Color.FromArgb((int)(r*255), (int)(g*255), (int)(b*255));
        }

        #endregion
	}
}
