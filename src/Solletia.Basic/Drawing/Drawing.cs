/*
 * Writes a System.Drawing.Color as an "A;R;G;B" string and parses such strings back, accepting
 * semicolon or comma separators. ColorToString returns null for Color.Empty, and ColorFromString
 * returns the caller's default for any input it cannot parse.
 */
using System;

namespace Solletia.Basic.Drawing
{
    public static class Drawing
    {
        /// <summary>Konverzia Drawing.Color do fortmátu aRGB</summary>
        /// <param name="u_Color">Hodnota v objekte farba</param>
        /// <returns>String s konverziou farby vo formáte aRGB</returns>
        public static string ColorToString(System.Drawing.Color u_Color)
        {
            try
            {
                // Color equality also compares name and state, so only Color.Empty itself maps to
                // null; transparent black made with FromArgb(0,0,0,0) still gives 0;0;0;0.
                if (u_Color == System.Drawing.Color.Empty)
                {
                    return null;
                }
                return string.Format("{0};{1};{2};{3}", u_Color.A, u_Color.R, u_Color.G, u_Color.B);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Konverzia stringu vo formáte aRGB na System.Drawing.Color</summary>
        /// <param name="u_Value">Pozdtupnosť </param>
        /// <param name="u_Default"></param>
        /// <returns></returns>
        public static System.Drawing.Color ColorFromString(string u_Value, System.Drawing.Color u_Default)
        {
            try
            {
                if (string.IsNullOrEmpty(u_Value))
                {
                    return u_Default;
                }
                // Fewer than 5 characters cannot hold three numbers and two separators; 1;2;3 is
                // the shortest accepted shape.
                if ((u_Value.Length < 5) |
                    ((!u_Value.Contains(";")) & (!u_Value.Contains(","))))
                {
                    return u_Default;
                }

                string[] m_Colors;

                // A comma anywhere wins over semicolons, so mixed input such as 1;2,3;4 splits
                // into two parts and falls back to the default.
                if (u_Value.Contains(","))
                {
                    m_Colors = u_Value.Split(',');
                }
                else
                {
                    m_Colors = u_Value.Split(';');
                }

                if (m_Colors.Length < 3)
                {
                    return u_Default;
                }
                System.Drawing.Color m_Result;

                // Four parts are read as A, R, G, B, the order ColorToString writes; three or more
                // parts otherwise give an opaque color from the first three. Non-numeric parts or
                // values above 255 throw and return u_Default.
                if (m_Colors.Length == 4)
                {
                    m_Result = System.Drawing.Color.FromArgb(int.Parse(m_Colors[0]), int.Parse(m_Colors[1]), int.Parse(m_Colors[2]), int.Parse(m_Colors[3]));
                }
                else
                {
                    m_Result = System.Drawing.Color.FromArgb(int.Parse(m_Colors[0]), int.Parse(m_Colors[1]), int.Parse(m_Colors[2]));
                }
                return m_Result;
            }
            catch (Exception)
            {
                return u_Default;
            }
        }

    }
}
