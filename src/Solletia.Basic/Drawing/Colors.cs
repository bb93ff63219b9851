/*
 * Converts System.Drawing colors between RGB, a hue/saturation/lightness struct whose components
 * are fractions in 0..1, and hex strings, and picks contrasting colors. GetContrastColor runs a
 * color through Convert_Color_ToHSL, turns the hue half a circle and rebuilds it with
 * Convert_HSL_ToColor. GetContrastColorBlackWhite compares contrast ratios from
 * z_GetContrastRatio, which relies on z_GetColorLuminance. The stc_HSL struct clamps components on
 * assignment and calls back into the static converters for its Color, hex and ToColor members.
 * Many methods catch all exceptions and fall back to a default such as black, an empty string or
 * zero.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Solletia.Basic.Drawing
{
    public class Colors
    {
        #region HSL
        /// <summary>
        /// Digits passed to Math.Round for stored HSL components and for the sector limits in
        /// Convert_HSL_ToColor; 15 is the largest digit count Math.Round accepts for a double, so
        /// values keep practically full precision.
        /// </summary>
        public const byte C_HSL_RoundingDecimal = 15;

        /// <summary>
        /// Hue comes from whichever channel is largest, saturation is (max-min)/max and Lightness
        /// is max/255, all in 0..1. Example (255,0,128): max 255, min 0, diff 255, so Lightness 1
        /// and Saturation 1; red is largest and G&lt;B, so Hue = (360 + 60/255*(0-128))/360, about
        /// 0.916.
        /// </summary>
        public static Colors.stc_HSL Convert_Color_ToHSL(Color u_Color)
        {
            stc_HSL m_Result = new stc_HSL();
            try
            {
                // Max and min of R and G are found first, then B is folded in; when B exceeds the
                // max it cannot be the min, so only one of the two B branches is needed.
                int vMax;
                int vMin;
                if (u_Color.R > u_Color.G)
                {
                    vMax = u_Color.R;
                    vMin = u_Color.G;
                }
                else
                {
                    vMax = u_Color.G;
                    vMin = u_Color.R;
                }
                if (u_Color.B > vMax)
                {
                    vMax = u_Color.B;
                }
                else if (u_Color.B < vMin)
                {
                    vMin = u_Color.B;
                }

                int diff = vMax - vMin;
                m_Result.Lightness = ((double)vMax / 255);
                // Black has max 0, so saturation is set to 0 instead of dividing by zero.
                if (vMax == 0)
                {
                    m_Result.Saturation = 0.0;
                }
                else
                {
                    m_Result.Saturation = ((double)diff / vMax);
                }

                double diffRatio;
                // When all channels are equal, diff is 0 and the ratio is 0; such greys take the
                // red branch below and end with hue 0.
                if (diff == 0)
                {
                    diffRatio = 0.0;
                }
                else
                {
                    diffRatio = (60.0 / diff);
                }

                // Ties for the largest channel go to red first, then green. In the red branch G-B
                // can be negative, so 360 is added to wrap the angle into 0..360 before dividing
                // by 360.
                if (vMax == u_Color.R)
                {
                    if (u_Color.G < u_Color.B)
                    {
                        m_Result.Hue = (360 + diffRatio * (u_Color.G - u_Color.B)) / 360;
                    }
                    else
                    {
                        m_Result.Hue = (diffRatio * (u_Color.G - u_Color.B)) / 360;
                    }
                }
                else if (vMax == u_Color.G)
                {
                    // Green-led colors sit around 120 degrees; |B-R| never exceeds diff, so the
                    // shift stays within plus or minus 60.
                    m_Result.Hue = (120 + diffRatio * (u_Color.B - u_Color.R)) / 360;
                }
                else if (vMax == u_Color.B)
                {
                    // Blue-led colors sit around 240 degrees, shifted by R-G in the same way.
                    m_Result.Hue = (240 + diffRatio * (u_Color.R - u_Color.G)) / 360;
                }
                else
                {
                    m_Result.Hue = 0;
                }
            }
            catch (Exception)
            {
            }
            return m_Result;
        }

        /// <summary>
        /// Treats Lightness as the largest channel and (1-Saturation)*Lightness as the smallest,
        /// then splits hue into six sectors of 1/6; in each sector one channel sits at max, one at
        /// min and the third ramps linearly. 1530 is 6*255, turning a hue offset inside a sector
        /// into a channel step. Example Hue 0.1, Saturation 1, Lightness 1: max 255, min 0, range
        /// 1, first sector, ramp 0.1*1*1530 = 153, giving (255,153,0).
        /// </summary>
        public static System.Drawing.Color Convert_HSL_ToColor(stc_HSL HSVValues)
        {
            int m_NewRed = 0;
            int m_NewGreen = 0;
            int m_NewBlue = 0;
            try
            {
                int brightness;
                int colorMin;
                int vMax;

                double hue = HSVValues.Hue;

                vMax = RoundColorValue(HSVValues.Lightness * 255);
                colorMin = RoundColorValue((1 - HSVValues.Saturation) * (HSVValues.Lightness / 1) * 255);

                // Span between max and min as a fraction of 255; multiplied by the hue offset and
                // 1530 it gives how far the ramping channel has moved.
                double colorRange = (vMax - colorMin) / 255d;

                // Sector limits are inclusive at their upper end, so a hue exactly on a boundary
                // falls into the earlier sector; the limits are rounded with C_HSL_RoundingDecimal
                // like the hues the constructors store.
                if (HSVValues.Hue >= 0 && HSVValues.Hue <= System.Math.Round(1.0 / 6.0, C_HSL_RoundingDecimal))
                {
                    // Red toward yellow: green rises from min toward max.
                    brightness = RoundColorValue(((hue) / 1 - 0 / 1) * (colorRange) * 1530 + colorMin);
                    m_NewRed = vMax;
                    m_NewGreen = brightness;
                    m_NewBlue = colorMin;
                }
                else if (HSVValues.Hue <= System.Math.Round(2.0 / 6.0, C_HSL_RoundingDecimal))
                {
                    // Yellow toward green: red falls from max toward min.
                    brightness = RoundColorValue(-((hue - 1.0 / 6.0) * (colorRange)) * 1530 + vMax);
                    m_NewRed = brightness;
                    m_NewGreen = vMax;
                    m_NewBlue = colorMin;
                }
                else if (hue <= 3.0 / 6.0)
                {
                    // Green toward cyan: blue rises from min.
                    brightness = RoundColorValue(((hue - 2.0 / 6.0) / 1) * (colorRange) * 1530 + colorMin);
                    m_NewRed = colorMin;
                    m_NewGreen = vMax;
                    m_NewBlue = brightness;
                }
                else if (HSVValues.Hue <= System.Math.Round(4.0 / 6.0, C_HSL_RoundingDecimal))
                {
                    // Cyan toward blue: green falls from max.
                    brightness = RoundColorValue(-((hue - 3.0 / 6.0) * (colorRange)) * 1530 + vMax);
                    m_NewRed = colorMin;
                    m_NewGreen = brightness;
                    m_NewBlue = vMax;
                }
                else if (HSVValues.Hue <= System.Math.Round(5.0 / 6.0, C_HSL_RoundingDecimal))
                {
                    // Blue toward magenta: red rises from min.
                    brightness = RoundColorValue(((hue - 4.0 / 6.0) / 1) * (colorRange) * 1530 + colorMin);
                    m_NewRed = brightness;
                    m_NewGreen = colorMin;
                    m_NewBlue = vMax;
                }
                else if (hue <= 1)
                {
                    // Magenta back toward red: blue falls from max, and a negative result is
                    // floored at 0.
                    brightness = RoundColorValue(-((hue - 5.0 / 6.0) * (colorRange)) * 1530 + vMax);
                    if (brightness < 0)
                    {
                        brightness = 0;
                    }
                    m_NewRed = vMax;
                    m_NewGreen = colorMin;
                    m_NewBlue = brightness;
                }
                else
                {
                    // A hue that fits no sector yields black.
                    m_NewRed = 0;
                    m_NewGreen = 0;
                    m_NewBlue = 0;
                }

                // Negative channels are floored at 0 before FromArgb.
                if (m_NewRed < 0) m_NewRed = 0;
                if (m_NewGreen < 0) m_NewGreen = 0;
                if (m_NewBlue < 0) m_NewBlue = 0;

            }
            catch (Exception)
            {
            }
            return System.Drawing.Color.FromArgb(m_NewRed, m_NewGreen, m_NewBlue);
        }

        /// <summary>
        /// Rounds half up by truncating toward zero and adding 1 when the first two fractional
        /// digits reach 50. Example 152.6: truncates to 152, (15260 % 100) = 60, so 153; 152.49
        /// gives 152. Negative inputs keep a negative remainder and are only truncated, so -0.6
        /// becomes 0.
        /// </summary>
        private static int RoundColorValue(double val)
        {
            int m_Result = (int)val;

            int deci = (int)((val * 100) % 100);
            if (deci >= 50)
            {
                m_Result++;
            }
            return m_Result;
        }
        #endregion

        /// <summary>Výpočet hex hodnoty pro farbu</summary>
        /// <param name="u_Color">Farba pre konverziu</param>
        /// <param name="u_AddHashTag">Určuje, či sa má pred kód farby vložiť znak #</param>
        /// <returns>Hexa kod pre u_Color</returns>
        public static string Convert_Color_ToHex(Color u_Color, bool u_AddHashTag = false)
        {
            string red, green, blue;
            string m_Result = "";

            try
            {
                string alpha = "";

                // Alpha is written only for colors that are not fully opaque, giving RRGGBB when
                // opaque and AARRGGBB otherwise; FromArgb(128,255,0,16) gives 80FF0010, and opaque
                // red with u_AddHashTag gives #FF0000.
                if (u_Color.A != 255)
                {
                    alpha = u_Color.A.ToString("X2");
                }

                // X2 pads each byte to two uppercase hex digits, so 10 becomes 0A.
                red = u_Color.R.ToString("X2");
                green = u_Color.G.ToString("X2");
                blue = u_Color.B.ToString("X2");
                if (u_AddHashTag) m_Result = "#";
                m_Result += string.Format("{0}{1}{2}{3}", alpha, red, green, blue);
            }
            catch (Exception)
            {
            }

            return m_Result;
        }

        /// <summary>Spätná konverzia z hexa na hodnotu farby</summary>
        /// <param name="u_ColorHex">Hexa kód farby</param>
        /// <returns></returns>
        public static Color Convert_Hex_ToColor(string u_ColorHex)
        {
            // Opaque black is the fallback for null, unmatched or unparsable input, because the
            // channel bytes keep these values when the try block fails before assigning them.
            byte c_A = 255, c_R = 0, c_G = 0, c_B = 0;

            try
            {
                // Accepts any number of leading # followed by AARRGGBB, ARGB, RRGGBB or RGB hex
                // digits; the digit count decides which alternative matches, and alpha comes
                // first, in the same order Convert_Color_ToHex writes it.
                string pattern = "^([#]*)" +
                                    "(((?<A>[A-Fa-f0-9]{2})(?<R>[A-Fa-f0-9]{2})(?<G>[A-Fa-f0-9]{2})(?<B>[A-Fa-f0-9]{2}))|" +     //Color with alpha - full length (8 chars)
                                    "((?<A>[A-Fa-f0-9]{1})(?<R>[A-Fa-f0-9]{1})(?<G>[A-Fa-f0-9]{1})(?<B>[A-Fa-f0-9]{1}))|" +     //Color with alpha - short for of 4 chars
                                    "((?<R>[A-Fa-f0-9]{2})(?<G>[A-Fa-f0-9]{2})(?<B>[A-Fa-f0-9]{2}))|" +                        //Color without alpha - full 6 char form
                                    "((?<R>[A-Fa-f0-9]{1})(?<G>[A-Fa-f0-9]{1})(?<B>[A-Fa-f0-9]{1}))|" +                        //Color without alpha - short 3 char form
                                    ")$"; //end

                MatchCollection matches = Regex.Matches(u_ColorHex, pattern);

                string strA = "FF", strR = "00", strG = "00", strB = "00";
                // With no match the FF/00 defaults above give opaque black; a matched form without
                // alpha keeps A at FF.
                if (matches != null && matches.Count > 0)
                {
                    if (matches[0].Groups["A"].Success)
                    {
                        strA = matches[0].Groups["A"].Value;
                    }
                    strR = matches[0].Groups["R"].Value;
                    strG = matches[0].Groups["G"].Value;
                    strB = matches[0].Groups["B"].Value;

                    //Skrátený tvar: každá číslica sa zdvojí (#F80 = #FF8800)
                    if (strA.Length == 1) strA += strA;
                    // R, G and B always come from the same alternative, so the length of R alone
                    // shows whether all three need doubling; alpha is checked on its own because
                    // it may be absent.
                    if (strR.Length == 1)
                    {
                        strR += strR;
                        strG += strG;
                        strB += strB;
                    }
                }

                // Two hex digits never exceed 255, so the byte casts lose nothing.
                c_A = (byte)Convert.ToUInt32(strA, 16);
                c_R = (byte)Convert.ToUInt32(strR, 16);
                c_G = (byte)Convert.ToUInt32(strG, 16);
                c_B = (byte)Convert.ToUInt32(strB, 16);
            }
            catch (Exception)
            {
            }

            return Color.FromArgb(c_A, c_R, c_G, c_B);
        }

        /// <summary>Získaní farby s max kontrastom voči u_SourceColor.
        /// Farba je " vypočítaná posunom na farebnouj škále o 180 stupňov</summary>
        /// <param name="u_SourceColor"></param>
        /// <param name="u_PreserveOpacity"></param>
        /// <returns></returns>
        public static System.Drawing.Color GetContrastColor(System.Drawing.Color u_SourceColor, bool u_PreserveOpacity = false)
        {
            System.Drawing.Color m_Result = System.Drawing.Color.Black;
            try
            {
                System.Drawing.Color m_Source = u_SourceColor;
                byte m_Opacity = u_SourceColor.A;
                // Integer average of the channels; each channel's distance from it measures how
                // far the color is from grey. Example (200,30,30): average 86, distances 114, 56
                // and 56.
                byte m_AvgColor = (byte)((m_Source.R + m_Source.G + m_Source.B) / 3);
                int m_Red = System.Math.Abs(m_Source.R - m_AvgColor);
                int m_Green = System.Math.Abs(m_Source.G - m_AvgColor);
                int m_Blue = System.Math.Abs(m_Source.B - m_AvgColor);
                // Near-grey colors, with every channel within 20 of the average, have no usable
                // hue, so a fixed substitute is rotated instead: a cyan-like color when the
                // average is below 123 and a yellow-like one otherwise.
                if (m_Red < 20 && m_Green < 20 && m_Blue < 20)
                {
                    if (m_AvgColor < 123)
                    {
                        //zelena
                        m_Source = System.Drawing.Color.FromArgb(50, 230, 220);
                    }
                    else
                    {
                        //zltá
                        m_Source = System.Drawing.Color.FromArgb(255, 255, 50);
                    }
                }

                // Alpha 40 becomes 127 here while 200 stays 200; with u_PreserveOpacity the source
                // alpha is kept unchanged.
                if (!u_PreserveOpacity)
                {
                    //vynútenie min prehľadnosti
                    m_Opacity = System.Math.Max(m_Opacity, (byte)127);
                }

                //získanie Hue;
                stc_HSL m_HSL = Convert_Color_ToHSL(m_Source);

                // Adding or subtracting 0.5 turns the hue by 180 degrees and stays inside 0..1.
                // Worked through (200,30,30): Hue 0, Saturation 0.85, Lightness 200/255; the hue
                // becomes 0.5, which Convert_HSL_ToColor places in the third sector as
                // (30,200,200).
                if (m_HSL.Hue < 0.5)
                {
                    m_HSL.Hue = m_HSL.Hue + 0.5;
                }
                else
                {
                    m_HSL.Hue = m_HSL.Hue - 0.5;
                }
                m_Result = Convert_HSL_ToColor(m_HSL);

                // Keeps the computed RGB and applies the chosen opacity.
                m_Result = System.Drawing.Color.FromArgb(m_Opacity, m_Result);

            }
            catch (Exception)
            {
            }
            return m_Result;
        }

        //http://www.webaimstatic.com/images/documents/contrast_deltas_final_20110923.pdf
        /// <summary>Vypočíta vhodnú farbu textu pre u_SourceColor v zmysle WCAG 2.0 
        /// Ak je u_FullCompare False a pre aSourceColor je text čierny<br/>
        /// vracia zásadne len možnosti #FFFFFF a #000000
        /// </summary>
        /// <param name="u_SourceColor"></param>
        /// <param name="u_FullCompare"></param>
        /// <returns></returns>
        public static System.Drawing.Color GetContrastColorBlackWhite(System.Drawing.Color u_SourceColor, bool u_FullCompare = false)
        {
            Color m_Result = System.Drawing.Color.Black;
            try
            {
                // By default white is chosen when the contrast ratio against black is below the
                // fixed 6. With u_FullCompare the threshold becomes the ratio against white, so
                // the higher ratio wins and a tie stays black. Example mid grey (128,128,128):
                // ratio to black 5.3, to white 3.9, so white by default but black with
                // u_FullCompare.
                double m_Compare = 6;
                if (u_FullCompare)
                {
                    m_Compare = z_GetContrastRatio(u_SourceColor, System.Drawing.Color.White);
                }
                if (z_GetContrastRatio(u_SourceColor, System.Drawing.Color.Black) < m_Compare)
                {
                    m_Result = System.Drawing.Color.White;
                }
            }
            catch (Exception)
            {
            }
            return m_Result;
        }

        private static double z_GetContrastRatio(System.Drawing.Color uColor1, System.Drawing.Color uColor2)
        {
            double result = 0;
            try
            {
                /*
                   WCAG 2.0 SC 1.4.3 requires a contrast ratio (usually said as “x:1”) 
                   of at least 4.5:1 for normal text, 3:1 for large text 
                   (at least 14pt bold or 18pt normal), 
                   and 3:1 for graphical objects and user interface components 
                   (such as form input borders).
                   https://webaim.org/resources/contrastchecker/?fcolor=FFFFFF&bcolor=009bb1
                */
                double lum1 = z_GetColorLuminance(uColor1);
                // The lighter luminance is always divided by the darker, so argument order does
                // not matter, and the 0.05 offsets keep black from dividing by zero. Multiplying
                // by 10, rounding and dividing by 10 keeps one decimal: black against white gives
                // 1.05/0.05 = 21.
                double lum2 = z_GetColorLuminance(uColor2);
                result = System.Math.Round((System.Math.Max(lum1, lum2) + 0.05) / (System.Math.Min(lum1, lum2) + 0.05) * 10) / 10;
            }
            catch (Exception)
            {
            }
            return result;
        }

        private static double z_GetColorLuminance(System.Drawing.Color u_Color)
        {
            double result = 0;
            try
            {
                // Channels are scaled to 0..1, linearised with the sRGB curve (a straight segment
                // up to 0.03928, power 2.4 above) and weighted toward green; alpha is ignored.
                // Example: channel 128 is 0.502 and linearises to about 0.216, so grey 128 has
                // luminance about 0.216.
                double R = u_Color.R / 255d;
                double G = u_Color.G / 255d;
                double B = u_Color.B / 255d;

                double red = R <= (0.03928) ? R / 12.92 : System.Math.Pow((R + 0.055) / 1.055, 2.4);
                double green = G <= (0.03928) ? G / 12.92 : System.Math.Pow((G + 0.055) / 1.055, 2.4);
                double blue = B <= (0.03928) ? B / 12.92 : System.Math.Pow((B + 0.055) / 1.055, 2.4);

                result = (0.2126 * red) + (0.7152 * green) + (0.0722 * blue);
            }
            catch (Exception)
            {
            }
            return result;
        }

        #region Structs
        /// <summary>Štrúkturá HSL - výprivora Hue, Saturation a Lightness</summary>
        public struct stc_HSL
        {
            #region Private variables
            /// <summary>
            /// Each component is held as a fraction in 0..1; the Int and Percent properties are
            /// scaled views over these same fields.
            /// </summary>
            private double prp_Hue;
            private double prp_Saturation;
            private double prp_Lightness;
            #endregion

            #region Public properties
            /// <summary>Vracia hodnotu HUE v intervale 0-1</summary>
            public double Hue
            {
                get { return prp_Hue; }
                set
                {
                    // Out-of-range values are clamped, not wrapped, so 1.2 becomes 1 rather than
                    // 0.2.
                    prp_Hue = value;
                    if (prp_Hue > 1)
                    {
                        prp_Hue = 1;
                    }
                    else if (prp_Hue < 0)
                    {
                        prp_Hue = 0;
                    }
                }
            }

            /// <summary>Vracia Hue v stupňov (intervál 0 - 360)</summary>
            public int Hue_Int
            {
                // Degrees 0..360 rounded away from zero, so Hue 0.25 reads as 90.
                get { return (int)System.Math.Round(this.Hue * 360, 0, MidpointRounding.AwayFromZero); }
                set
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > 360)
                    {
                        value = 360;
                    }
                    // Written straight to the field after clamping and rounded to three decimals:
                    // 90 stores 0.25 and 1 stores 0.003.
                    prp_Hue = System.Math.Round(value / 360d, 3, MidpointRounding.AwayFromZero);
                }
            }

            /// <summary>Vracia hodnotu Saturation v intevale 0-1</summary>
            public double Saturation
            {
                get { return prp_Saturation; }
                set
                {
                    prp_Saturation = value;
                    if (prp_Saturation > 1)
                    {
                        prp_Saturation = 1;
                    }
                    else if (prp_Saturation < 0)
                    {
                        prp_Saturation = 0;
                    }
                }
            }

            /// <summary>Vracia Saturation ako integer v intervale 0-255</summary>
            public int Saturation_Int
            {
                // Scaled to 0..255 rather than percent; Saturation 0.5 gives 127.5, which rounds
                // away from zero to 128.
                get { return (int)System.Math.Round(Saturation * 255, 0, MidpointRounding.AwayFromZero); }
                set
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > 255)
                    {
                        value = 255;
                    }
                    // Three-decimal rounding still round-trips: 128 stores 0.502, which reads back
                    // as 128.01 and rounds to 128.
                    prp_Saturation = System.Math.Round(value / 255d, 3, MidpointRounding.AwayFromZero);
                }
            }

            /// <summary>Vráti hodnotu Saturation v percentách interval 0% - 100%</summary>
            public int Saturation_Percent
            {
                // Saturation 0.5 reads as 50.
                get { return (int)System.Math.Round(Saturation * 100, 0, MidpointRounding.AwayFromZero); }
                set
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > 100)
                    {
                        value = 100;
                    }
                    prp_Saturation = System.Math.Round(value / 100d, 3, MidpointRounding.AwayFromZero);
                }
            }

            /// <summary> Vráti hodnotu Lightness (Luminance) jako doube v intervale 0 - 1 </summary>
            public double Lightness
            {
                get { return prp_Lightness; }
                set
                {
                    prp_Lightness = value;
                    if (prp_Lightness > 1)
                    {
                        prp_Lightness = 1;
                    }
                    else if (prp_Lightness < 0)
                    {
                        prp_Lightness = 0;
                    }
                }
            }
            /// <summary> Vráti hodnotu Lightness (Luminance) jako integer v intervale 0 - 255 </summary>
            public int Lightness_Int
            {
                get { return (int)System.Math.Round(Lightness * 255, 0, MidpointRounding.AwayFromZero); }
                set
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > 255)
                    {
                        value = 255;
                    }
                    prp_Lightness = System.Math.Round(value / 255d, 3, MidpointRounding.AwayFromZero);
                }
            }

            /// <summary> Vráti hodnotu Lightness (Luminance) v percentách od 0 % - 100% </summary>
            public int Lightness_Percent
            {
                // This getter uses Math.Round's default half-to-even mode, unlike the other
                // getters, so a Lightness of 0.125 reads as 12, not 13.
                get { return (int)System.Math.Round((prp_Lightness * 100), 0); }
                set
                {
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > 100)
                    {
                        value = 100;
                    }
                    prp_Lightness = System.Math.Round((double)(value) / 100, 3, MidpointRounding.AwayFromZero);
                }
            }
            #endregion

            #region Constructors
            /// <summary>Konštruktor pre třídu stc_HSL</summary>
            public stc_HSL(decimal u_Hue, decimal u_Saturation, decimal u_Lightness)
            {
                // Clamps each component to 0..1 as a decimal before converting to double and
                // rounding to C_HSL_RoundingDecimal places.
                decimal m_Hue = u_Hue;
                decimal m_Saturation = u_Saturation;
                decimal m_Lightness = u_Lightness;
                if (m_Hue > 1)
                {
                    m_Hue = 1;
                }
                else if (m_Hue < 0)
                {
                    m_Hue = 0;
                }

                if (m_Saturation > 1)
                {
                    m_Saturation = 1;
                }
                else if (m_Saturation < 0)
                {
                    m_Saturation = 0;
                }
                if (m_Lightness > 1)
                {
                    m_Lightness = 1;
                }
                else if (m_Lightness < 0)
                {
                    m_Lightness = 0;
                }
                prp_Hue = System.Math.Round((double)m_Hue, C_HSL_RoundingDecimal, MidpointRounding.AwayFromZero);
                prp_Saturation = System.Math.Round((double)m_Saturation, C_HSL_RoundingDecimal);
                prp_Lightness = System.Math.Round((double)m_Lightness, C_HSL_RoundingDecimal);
            }
            /// <summary>Konštruktor pre štruktúru stc_HSL</summary>
            public stc_HSL(double u_Hue, double u_Saturation, double u_Lightness)
            {
                // Same clamping as the decimal overload; all three arguments are fractions, not
                // degrees or percent.
                double m_Hue = u_Hue;
                double m_Saturation = u_Saturation;
                double m_Lightness = u_Lightness;
                if (m_Hue > 1)
                {
                    m_Hue = 1;
                }
                else if (m_Hue < 0)
                {
                    m_Hue = 0;
                }
                if (m_Saturation > 1)
                {
                    m_Saturation = 1;
                }
                else if (m_Saturation < 0)
                {
                    m_Saturation = 0;
                }
                if (m_Lightness > 1)
                {
                    m_Lightness = 1;
                }
                else if (m_Lightness < 0)
                {
                    m_Lightness = 0;
                }
                prp_Hue = System.Math.Round(m_Hue, C_HSL_RoundingDecimal);
                prp_Saturation = System.Math.Round(m_Saturation, C_HSL_RoundingDecimal);
                prp_Lightness = System.Math.Round(m_Lightness, C_HSL_RoundingDecimal);
            }
            /// <summary>Konštruktor pre třídu stc_Hsl</summary>
            public stc_HSL(int u_Hue, int u_Saturation, int u_Lightness)
            {
                try
                {
                    // This overload reads degrees 0..360 and percentages 0..100, so new stc_HSL(1,
                    // 1, 1) means 1 degree, 1% saturation and 1% lightness; double literals such
                    // as 1.0 select the fraction overload.
                    int m_Hue = u_Hue;
                    int m_Saturation = u_Saturation;
                    int m_Lightness = u_Lightness;
                    if (m_Hue > 360)
                    {
                        m_Hue = 360;
                    }
                    else if (m_Hue < 0)
                    {
                        m_Hue = 0;
                    }

                    if (m_Saturation > 100)
                    {
                        m_Saturation = 100;
                    }
                    else if (m_Saturation < 0)
                    {
                        m_Saturation = 0;
                    }
                    if (m_Lightness > 100)
                    {
                        m_Lightness = 100;
                    }
                    else if (m_Lightness < 0)
                    {
                        m_Lightness = 0;
                    }
                    prp_Hue = System.Math.Round(m_Hue / 360d, C_HSL_RoundingDecimal);
                    prp_Saturation = System.Math.Round(m_Saturation / 100d, C_HSL_RoundingDecimal);
                    prp_Lightness = System.Math.Round(m_Lightness / 100d, C_HSL_RoundingDecimal);
                }
                catch (Exception)
                {
                    throw;
                }
            }

            public stc_HSL(string u_HexColor)
            {
                // Fields are zeroed first so each is definitely assigned before FromColor runs on
                // this instance.
                this.prp_Hue = 0;
                this.prp_Saturation = 0;
                this.prp_Lightness = 0;

                this.FromColor(u_HexColor);
            }

            public stc_HSL(System.Drawing.Color u_Color)
            {
                this.prp_Hue = 0;
                this.prp_Saturation = 0;
                this.prp_Lightness = 0;

                this.FromColor(u_Color);
            }
            #endregion

            public void FromColor(System.Drawing.Color u_Color)
            {
                // Copies the converter's results straight into the fields; they were already
                // clamped by the property setters used inside Convert_Color_ToHSL.
                stc_HSL m_HSL = Colors.Convert_Color_ToHSL(u_Color);
                this.prp_Lightness = m_HSL.Lightness;
                this.prp_Hue = m_HSL.Hue;
                this.prp_Saturation = m_HSL.Saturation;
            }

            public void FromColor(string u_HexColor)
            {
                // Unparsable hex becomes opaque black through Convert_Hex_ToColor, so the struct
                // ends as all zeros instead of throwing.
                stc_HSL m_HSL = Colors.Convert_Color_ToHSL(Colors.Convert_Hex_ToColor(u_HexColor));
                this.prp_Lightness = m_HSL.Lightness;
                this.prp_Hue = m_HSL.Hue;
                this.prp_Saturation = m_HSL.Saturation;
            }

            public System.Drawing.Color ToColor()
            {
                // The struct is passed by value, so the converter works on a copy of this
                // instance.
                return Solletia.Basic.Drawing.Colors.Convert_HSL_ToColor(this);
            }

            public override string ToString()
            {
                string m_Result = "";

                try
                {
                    // N2 follows the current culture, so the decimal separator may be a comma.
                    m_Result = string.Format("HSL({0:N2}, {1:N2}, {2:N2})", Hue, Saturation, Lightness);
                }
                catch (Exception)
                {
                    m_Result = "HSL(error)";
                }

                return m_Result;
            }

            #region non member functions

            /// <summary>Zistí vzdilenosť dvojice bodov (Hue, Hue) na objode farby</summary>
            /// <param name="u_HsvHue1"></param>
            /// <param name="u_HsvHue2"></param>
            /// <returns></returns>
            public static double HueDistance(double u_HsvHue1, double u_HsvHue2)
            {
                double m_Result;
                // Takes the absolute difference first, then wraps: hues lie on a circle of length
                // 1, so 0.9 and 0.1 come out 0.2 apart, not 0.8.
                if (u_HsvHue1 > u_HsvHue2)
                {
                    m_Result = u_HsvHue1 - u_HsvHue2;
                }
                else
                {
                    m_Result = u_HsvHue2 - u_HsvHue1;
                }
                //Hue je kruh: vzdialenosť sa berie kratšou stranou
                if (m_Result > 0.5)
                {
                    m_Result = 1 - m_Result;
                }
                return m_Result;
            }
            #endregion

            #region operators
            public static bool operator ==(Colors.stc_HSL left, Colors.stc_HSL right)
            {
                try
                {
                    // Exact comparison of the three doubles; the Equals overloads with a
                    // decimal-place count tolerate rounding differences.
                    return left.Hue == right.Hue && left.Saturation == right.Saturation && left.Lightness == right.Lightness;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public static bool operator !=(Colors.stc_HSL left, Colors.stc_HSL right)
            {
                try
                {
                    return !(left == right);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public override bool Equals(object obj)
            {
                // Equals(object) and GetHashCode use ValueType's field-based behaviour, not the ==
                // operator above.
                return base.Equals(obj);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <param name="u_Hue"></param>
            /// <param name="u_Saturation"></param>
            /// <param name="u_Lightness"></param>
            /// <param name="u_DecimalPlaces"></param>
            /// <returns></returns>
            public bool Equals(double u_Hue, double u_Saturation, double u_Lightness, byte u_DecimalPlaces = 6)
            {
                try
                {
                    // Both sides are rounded to u_DecimalPlaces, default 6, before comparing: Hue
                    // 0.3333333 equals 0.333333 here but not under ==.
                    return Math.Round(Hue, u_DecimalPlaces) == Math.Round(u_Hue, u_DecimalPlaces) &&
                        Math.Round(Saturation, u_DecimalPlaces) == Math.Round(u_Saturation, u_DecimalPlaces) &&
                        Math.Round(Lightness, u_DecimalPlaces) == Math.Round(u_Lightness, u_DecimalPlaces);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            public bool Equals(stc_HSL u_HSLColor, byte u_DecimalPlaces = C_HSL_RoundingDecimal)
            {
                try
                {
                    // The default here is C_HSL_RoundingDecimal, 15 places, much stricter than the
                    // 6 of the other overload.
                    return Math.Round(Hue, u_DecimalPlaces) == Math.Round(u_HSLColor.Hue, u_DecimalPlaces) &&
                      Math.Round(Saturation, u_DecimalPlaces) == Math.Round(u_HSLColor.Saturation, u_DecimalPlaces) &&
                      Math.Round(Lightness, u_DecimalPlaces) == Math.Round(u_HSLColor.Lightness, u_DecimalPlaces);
                }
                catch (Exception)
                {
                    return false;
                }
            }
            #endregion
        }
        #endregion
    }
}
