/*
 * Static helpers that turn numbers into text, parse text into numbers and round decimals.
 * IsNumeric, ValDec and ValInt swap "." and "," toward the current culture's decimal separator
 * before parsing, while Val turns commas into points and parses with the invariant culture; all
 * four return false or zero on null or bad text instead of throwing. Round applies the mode chosen
 * by enm_RoundType, and GetNumericPrecision calls it repeatedly to find how many decimals a value
 * really uses. The formatters turn a comma decimal separator into a point, and the VB6 converters
 * map between bool and byte 1/0.
 */
using System;
using System.Globalization;
using Solletia.Basic.Exceptions;

namespace Solletia.Basic {
    /// <summary>Trieda obsahuje funkcie na prácu s číselnými a desatinnými hodnotami</summary>
    /// <remarks></remarks>
    public static class Numerics {
        #region public static string Convert_Number_To_String(Double u_Value)
        /// <summary>
        /// Vstup je Double, výstup je string.
        /// </summary>
        /// <param name="u_Value">Hodnota, ktorú treba previeesť</param>
        /// <param name="u_DecimalPlaces">Počet desatinných miest, na ktoré sa má viesť čislo v prevode</param>
        /// <param name="u_Format">Formát prevodu, použije sa ak nie je zadaný počet desatinných miest</param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public static string Convert_Number_To_String(double u_Value, int u_DecimalPlaces = -1, string u_Format = "") {
            string vResult = string.Empty;
            var m_Value = default(decimal);

            // NaN is handled here because Convert.ToDecimal below throws an OverflowException for
            // it; infinities and values beyond the decimal range still reach that call and throw.
            if (double.IsNaN(u_Value)) {
                return string.Empty;
            }

            m_Value = Convert.ToDecimal(u_Value);

            // The default of -1 skips rounding and keeps the caller's u_Format; 0 to 7 places
            // round with decimal.Round, which settles ties to the even digit, so 2.5 with 0 places
            // gives "2" and 0.125 with 2 places gives "0.12".
            if (u_DecimalPlaces >= 0) {
                m_Value = decimal.Round(m_Value, u_DecimalPlaces);

                // The chosen pattern replaces any u_Format passed in; "#0.00" keeps at least one
                // integer digit and pads to exactly that many decimals, e.g. 3.1 with 2 places
                // gives "3.10". Eight or more places end the call with an exception.
                switch (u_DecimalPlaces) {
                    case 0:
                        u_Format = "#0";
                        break;
                    case 1:
                        u_Format = "#0.0";
                        break;
                    case 2:
                        u_Format = "#0.00";
                        break;
                    case 3:
                        u_Format = "#0.000";
                        break;
                    case 4:
                        u_Format = "#0.0000";
                        break;
                    case 5:
                        u_Format = "#0.00000";
                        break;
                    case 6:
                        u_Format = "#0.000000";
                        break;
                    case 7:
                        u_Format = "#0.0000000";
                        break;
                    default:
                        throw new Exception("Nepodporovaný počet desatinných miest, bude použitý prednastavený formát na 2 desatinné miesta");
                }
            }

            // A blank or whitespace-only format falls back to decimal.ToString() in the current
            // culture.
            if (!(string.IsNullOrEmpty(u_Format) || u_Format.Trim().Length <= 0)) {
                vResult = m_Value.ToString(u_Format);
            }
            else {
                vResult = m_Value.ToString().Trim();
            }

            // The current culture may write a comma as decimal separator: 3.14159 with 2 places in
            // such a culture comes out "3,14" and is returned as "3.14". A comma at position 0 is
            // left as it is.
            if (vResult.IndexOf(",") > 0) {
                vResult = vResult.Replace(",", ".");
            }

            return vResult;
        }
        #endregion


        #region public static bool IsNumeric(this string u_StringValue)
        /// <summary>Kontroluje, či je reťazec je číslo</summary>
        /// <param name="u_StringValue">Kontrolovaný reťazec</param>
        /// <returns>True ak je reťazec číslo alebo vráti False ak nie je reťazec číslo</returns>
        /// <remarks></remarks>
        public static bool IsNumeric(this string u_StringValue) {
            float out_Value;
            string vDecimal;

            try {
                vDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                // Only when the text lacks the culture's separator is the other common separator
                // swapped in, so in a culture using "," the text "1.5" becomes "1,5" and parses;
                // text already holding the culture's separator is left unchanged. A null string
                // throws on Contains and the catch returns false.
                if (!u_StringValue.Contains(vDecimal)) {
                    // u_StringValue neobsahuje žiaden separator; nastavím “standardný" separator jazyka aktuálnej kultúry
                    if (vDecimal == ".") {
                        u_StringValue = u_StringValue.Replace(",", ".");
                    }
                    else if (vDecimal == ",") {
                        u_StringValue = u_StringValue.Replace(".", ",");
                    }
                }

                // float.TryParse uses the current culture with its default styles, which allow a
                // sign, an exponent and group separators; only the success flag is kept.
                return float.TryParse(u_StringValue, out out_Value);
            }
            catch {
                return false;
            }
        }
        #endregion


        #region public static double Val(string u_Value)
        /// <summary>Konvertuje string na double</summary>
        /// <param name="u_Value">String, ktorý sa má konvertovať na double</param>
        /// <returns></returns>
        public static double Val(string u_Value) {
            // Null or empty text gives 0, the same result as text that fails to parse.
            if (string.IsNullOrEmpty(u_Value)) {
                return 0;
            }

            // Character 160 is the non-breaking space some cultures use to group thousands, so "1
            // 234,5" written with it parses as 1234.5 after the comma swap below.
            u_Value = u_Value.Replace(((char)160).ToString(), "");      //NBSP - unicodový medzisirkový znak
            // Every comma becomes a point, so a comma can serve only as decimal separator: "1,5"
            // gives 1.5, while "1.234,5" turns into "1.234.5", fails the invariant parse and gives
            // 0.
            u_Value = u_Value.Replace(",", ".");

            if (double.TryParse(u_Value, NumberStyles.Any, CultureInfo.InvariantCulture, out double vResult)) {
                return vResult;
            }

            return 0;
        }
        #endregion


        #region public static decimal ValDec(string u_StringValue)
        /// <summary>Konvertuje reť decimal</summary>
        /// <param name="u_StringValue"></param>
        public static decimal ValDec(string u_StringValue) {
            try {
                decimal vRetVal;
                string vDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                // Same separator swap as IsNumeric; null text throws here and the catch returns
                // zero.
                if (!u_StringValue.Contains(vDecimal)) {
                    // u_StringValue neobsahuje žiaden separator; nastavím “standardný" separator jazyka aktuálnej kultúry
                    if (vDecimal == ".") {
                        u_StringValue = u_StringValue.Replace(",", ".");
                    }
                    else if (vDecimal == ",") {
                        u_StringValue = u_StringValue.Replace(".", ",");
                    }
                }

                // On failure TryParse sets vRetVal to zero, so unparseable text returns 0 rather
                // than an error.
                decimal.TryParse(u_StringValue, out vRetVal);
                return vRetVal;
            }
            catch {
                return decimal.Zero;
            }
        }
        #endregion


        #region public static int ValInt(string u_StringValue)
        /// <summary>Konvertuje reť na int</summary>
        /// <param name="u_StringValue"></param>
        /// <returns></returns>
        public static int ValInt(string u_StringValue) {
            try {
                int vRetVal;
                string vDecimal = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                if (!u_StringValue.Contains(vDecimal)) {
                    // u_StringValue neobsahuje žiaden separator; nastavím “standardný" separator jazyka aktuálnej kultúry
                    if (vDecimal == ".") {
                        u_StringValue = u_StringValue.Replace(",", ".");
                    }
                    else if (vDecimal == ",") {
                        u_StringValue = u_StringValue.Replace(".", ",");
                    }
                }

                // int.TryParse uses integer styles only, so any separator makes it fail and return
                // 0: "1.5" and "1,5" both give 0, not 1.
                int.TryParse(u_StringValue, out vRetVal);
                return vRetVal;
            }
            catch {
                return 0;
            }
        }
        #endregion

        #region Pre decimal
        #region public enum enm_Decimal_Places As Byte
        /// <summary>Enum pre počet desatinných miest</summary>
        /// <remarks></remarks>
        public enum enm_Decimal_Places : byte {
            /// <summary>0</summary>
            Decimal_0 = 0,

            /// <summary>1</summary>
            Decimal_1 = 1,

            /// <summary>2</summary>
            Decimal_2 = 2,

            /// <summary>3</summary>
            Decimal_3 = 3,

            /// <summary>4</summary>
            Decimal_4 = 4,

            /// <summary>5</summary>
            Decimal_5 = 5
        }
        #endregion

        #region Overloaded Method

        #region public enum enm_RoundType
        /// <summary>Enum pre typo zaokrúhlenia</summary>
        /// <remarks></remarks>
        public enum enm_RoundType {
            /// <summary>
            /// Matematické zaokrúhlenie: 3,45 -> 3,5 --- 3,444 -> 3,4
            /// </summary>
            Math = 1,

            /// <summary>
            /// Zaokrúhlenie smerom nadol: 3,45 -> 3,4 --- -3,45 -> -3,4
            /// </summary>
            Down = 2,

            /// <summary>
            /// Zaokrúhlenie smerom nahor: 3,45 -> 3,5 --- -3,45 -> -3,5
            /// </summary>
            Up = 3,

            /// <summary>
            /// MathWages is handled only in Round: the value is first rounded to one decimal beyond
            /// u_Places, then away from zero to u_Places, so the result can differ from Math; see
            /// the trace there.
            /// </summary>
            MathWages = 9
        }
        #endregion

        #region public static decimal Round(decimal u_Number, byte u_Places, enm_RoundType u_RoundType = enm_RoundType.Math)
        public static decimal Round(decimal u_Number, byte u_Places, enm_RoundType u_RoundType = enm_RoundType.Math) {
            //Pomocné premenne
            decimal v_ComputeResult, v_X, v_Temp;
            //Pomocne premenne


            v_ComputeResult = u_Number;

            // Zero is returned at once, before any mode is applied.
            if (u_Number == decimal.Zero) {
                return v_ComputeResult;
            }

            v_X = u_Number;
            // A value outside the listed members reaches the default branch and returns u_Number
            // unchanged.
            switch (u_RoundType) {
                case enm_RoundType.Math:
                    if (u_Places >= 0) {
                        // Math rounds half away from zero in decimal arithmetic: 2.345 at 2 places
                        // gives 2.35 and -2.345 gives -2.35.
                        v_X = System.Math.Round(v_X, u_Places, MidpointRounding.AwayFromZero);
                    }
                    else {
                        v_X = System.Math.Round(v_X, 0, MidpointRounding.AwayFromZero);

                        v_Temp = Convert.ToDecimal(System.Math.Pow(10d, System.Math.Abs(u_Places)));
                        v_X = System.Math.Round(v_X / v_Temp, 0, MidpointRounding.AwayFromZero);
                        v_X = System.Math.Round(v_X * v_Temp, 0, MidpointRounding.AwayFromZero);
                    }

                    break;
                case enm_RoundType.Down:
                    if (u_Places >= 0) {
                        // Down truncates toward zero: 3.4567 at 2 places becomes 3456.7, then
                        // 3456, then 345.6, then 345. Large u_Places make the power of ten or the
                        // product exceed the decimal range, and Convert.ToDecimal throws.
                        v_X = Convert.ToDecimal(System.Math.Truncate(u_Number * Convert.ToDecimal(System.Math.Pow(10d, u_Places + 1))));
                        v_X = v_X / 10;
                        v_X = System.Math.Truncate(v_X);
                        // The last division runs in double and converts back, so 345 / 100 gives
                        // 3.45; Convert.ToDecimal keeps at most 15 significant digits of that
                        // double. A negative input keeps its sign, e.g. -3.4567 gives -3.45.
                        v_X = Convert.ToDecimal(Convert.ToDouble(v_X) / System.Math.Pow(10d, u_Places));
                    }

                    break;
                case enm_RoundType.Up:
                    if (u_Places >= 0) {
                        v_X = u_Number * Convert.ToDecimal(System.Math.Pow(10d, u_Places + 1));
                        v_X = v_X / 10;
                        // Ceiling for positives and Floor for negatives move away from zero: 3.441
                        // at 2 places gives 344.1, then 345, then 3.45, and -3.441 gives -3.45; a
                        // value already on the grid, such as 3.44, returns 3.44.
                        v_X = v_X < 0 ? System.Math.Floor(v_X) : System.Math.Ceiling(v_X);
                        v_X = Convert.ToDecimal(Convert.ToDouble(v_X) / System.Math.Pow(10d, u_Places));
                    }

                    break;
                case enm_RoundType.MathWages:
                    if (u_Places >= 0) {
                        // The factor is 10 to the power u_Places + 1 as an int, so u_Places of 9
                        // or more exceed Int32 and Convert.ToInt32 throws an OverflowException.
                        var vTempValue = Convert.ToInt32(System.Math.Pow(10d, u_Places + 1));

                        v_X = v_X * vTempValue;
                        // Convert.ToInt64 rounds to the nearest integer with ties to even, so
                        // 2.3449 at 2 places becomes 2344.9, then 2345, then 2.345, and the
                        // away-from-zero rounding below gives 2.35 where Math would give 2.34.
                        v_X = Convert.ToDecimal(Convert.ToInt64(v_X));
                        v_X = v_X / vTempValue;

                        v_X = System.Math.Round(v_X, u_Places, MidpointRounding.AwayFromZero);
                    }
                    else if (u_Places < 0) {
                        v_X = System.Math.Round(v_X, 0, MidpointRounding.AwayFromZero);

                        v_Temp = Convert.ToDecimal(System.Math.Pow(10d, System.Math.Abs(u_Places)));
                        v_X = System.Math.Round(v_X / v_Temp, 0, MidpointRounding.AwayFromZero);
                        v_X = System.Math.Round(v_X * v_Temp, 0, MidpointRounding.AwayFromZero);
                    }

                    break;
                default:
                    break;
            }

            return v_X;
        }
        #endregion

        #region public static decimal BRound(double x, double Factor = 2)
        /// <summary>
        /// Rounds x to the nearest 1/Factor, settling exact ties to the even multiple; with the
        /// default Factor 2 that is the nearest half. The result passes through double before the
        /// cast to decimal.
        /// </summary>
        public static decimal BRound(double x, double Factor = 2) //Or whatever factor you like
        {
            try {
                double xRounded = x * Factor;
                // Adding half with x's sign and truncating rounds half away from zero: x = 1.25
                // gives xRounded 2.5 and RndResult 3.
                double RndResult = System.Math.Truncate(xRounded + (0.5 * System.Math.Sign(x)));
                // If xRounded sat exactly on a half and that result is odd, it steps one back
                // toward zero, so 1.25 ends at 2 / 2 = 1.0, while 1.75 gives 3.5, then 4, which is
                // even and stays, returning 2.0.
                if (System.Math.Abs(xRounded - (int)xRounded) == 0.5 && RndResult / 2 != (int)(RndResult / 2)) {
                    RndResult -= System.Math.Sign(x);
                }
                return (decimal)(RndResult / Factor);
            }
            catch (Exception ex) {
                // On an exception the message goes to the console and x itself is converted to
                // decimal instead.
                Console.WriteLine("BRound error: " + ex.Message);
                return (decimal)x;
            }
        }
        #endregion



        #endregion

        #endregion

        #region public static byte GetNumericPrecision(decimal u_Value)
        /// <summary>Funkcia, ktorá zistí počet desatinných číslic v skutočnej hodnote do max 6 desatinných čislic, viac je orezane!</summary>
        /// <param name="u_Value">Číselná hodnota</param>
        /// <remarks>Ak nie je zistený počet desatinných miest, je vrátene číslo 6 ako počet desatinných miest.</remarks>
        /// <returns>byte</returns>
        public static byte GetNumericPrecision(decimal u_Value) {
            try {
                // Tries 0 to 6 places and returns the first that Math rounding leaves unchanged;
                // decimal equality ignores trailing zeros, so 1.250 fails at 0 (1) and at 1 (1.3)
                // and returns 2. Values needing more than 6 decimals get 6.
                for (byte v_I = 0; v_I <= 6; v_I++) {
                    if (u_Value == Round(u_Value, v_I, enm_RoundType.Math)) {
                        return v_I;
                    }
                }

                return 6;
            }
            catch {
                // The failure is passed to ExaException.Throw with code 0; if that call returns, 6
                // is the result.
                ExaException.Throw("Pri zisťovaní počtu desatinných miest čísla '" + u_Value.ToString() + "' sa vyskytla chyba, nebol zistený počet desatinných miest.", 0);
                return 6;
            }
        }
        #endregion


        #region public static string Format_Point(decimal dNumber, int intParDecimalPlaces = 2, bool bParThousandSeparator = false)
        /// <summary>Prevedie číslo na reťazec s desatinnou bodkou</summary>
        /// <param name="dNumber">Číselná hodnota</param>
        /// <param name="intParDecimalPlaces">Počet desatinných miest</param>
        /// <param name="bParThousandSeparator">Oddeľovač tisícov</param>
        /// <returns>string</returns>
        public static string Format_Point(decimal dNumber, int intParDecimalPlaces = 2, bool bParThousandSeparator = false) {
            var vNumberFormat = new NumberFormatInfo { NumberDecimalSeparator = ".", NumberGroupSeparator = " " };
            // "F" gives fixed decimals without grouping and "N" groups thousands with the space
            // set above, e.g. 1234567.891 with 2 places and grouping gives "1 234 567.89".
            string vResult = dNumber.ToString((bParThousandSeparator ? "N" : "F") + intParDecimalPlaces, vNumberFormat);
            vResult = vResult.Replace(",", ".");
            return vResult;
        }
        #endregion


        #region public static byte ConvertVB6_From_Boolean(bool u_Value)
        /// <summary>
        /// Slúži miesto IIF(b_Value, 1 , 0)
        /// </summary>
        /// <param name="u_Value"></param>
        /// <returns></returns>
        public static byte ConvertVB6_From_Boolean(bool u_Value) {
            try {
                if (u_Value == true) {
                    return 1;
                }
                else {
                    return 0;
                }
            }
            catch {
                return 0;
            }
        }
        #endregion

        #region public static Boolean ConvertVB6_To_Boolean(byte u_Value)
        /// <summary>
        /// Slúži miesto IIF(b_Value = 1, True, False)
        /// </summary>
        /// <param name="u_Value"></param>
        /// <returns></returns>
        public static bool ConvertVB6_To_Boolean(byte u_Value) {
            try {
                // Only 1 counts as true; 0 and every value from 2 to 255 give false.
                if (u_Value == 1) {
                    return true;
                }
                else {
                    return false;
                }
            }
            catch {
                return false;
            }
        }
        #endregion

        #region public static bool ConvertVB6_To_Boolean(object u_Value)
        /// <summary>Prevod na boolean</summary>
        /// <param name="u_Value"></param>
        public static bool ConvertVB6_To_Boolean(object u_Value) {
            try {
                // Convert.ToByte turns null into 0 and accepts bools, numbers and numeric strings,
                // so true, 1 and "1" give true, and a double such as 1.4 rounds to 1; values
                // outside 0 to 255 or non-numeric text throw and the catch returns false.
                if (Convert.ToByte(u_Value) == 1) {
                    return true;
                }
                else {
                    return false;
                }
            }
            catch {
                return false;
            }
        }
        #endregion
    }
}
