using System;
using System.Globalization;

namespace Solletia.Basic {
    /// <summary>Trieda obsahuje funcie na prácu s dátumom a časom</summary>
    /// <remarks></remarks>
    public static class DateAndTime {

        #region public static string Convert_Date_To_String(DateTime u_Value)

        /// <summary>
        /// Vstup je Date/DateTime , výstup je varchar(10) - dd.mm.yyyy.
        /// </summary>
        /// <param name="u_Value">Vstupný parameter prevodu</param>
        /// <returns>string</returns>
        /// <remarks></remarks>
        public static string Convert_Date_To_String(DateTime u_Value, string u_Format = "dd.MM.yyyy") {
            // MinValue counts as no date and gives null, not a string.
            if (u_Value == DateTime.MinValue) {
                return null;
            }

            string m_Format = "dd.MM.yyyy";
            // A null, empty or blank format falls back to dd.MM.yyyy.
            if (!(string.IsNullOrEmpty(u_Format) || u_Format.Trim().Length <= 0)) {
                m_Format = u_Format;
            }


            return u_Value.ToString(m_Format);
        }

        #endregion

        #region public static string FormatDate(DateTime u_Date)
        /// <summary>
        /// Vstup je Date s dátumom , výstup je string(10) - dd.mm.yyyy.
        /// </summary>
        /// <param name="u_Date">Vstupný parameter prevodu</param>
        /// <returns>string</returns>
        public static string FormatDate(DateTime u_Date) {
            return u_Date.ToString("dd.MM.yyyy");
        }
        #endregion

        #region public static string FormatDateWithSeconds(DateTime u_Date)
        /// <summary>
        /// Vstup je Date s dátumom a časom , výstup je string - dd.mm.yyyy HH:mm:ss.
        /// </summary>
        /// <param name="u_Date">Vstupný parameter prevodu</param>
        /// <returns>string</returns>
        public static string FormatDateWithSeconds(DateTime u_Date) {
            // ':' in a format string is the culture's time separator, not a literal colon.
            return u_Date.ToString("dd.MM.yyyy HH:mm:ss");
        }
        #endregion

        #region public static DateTime Convert_DateTime_ToDate(DateTime uDateAndTime)

        /// <summary>
        /// Vstup je DateTime , výstup je Date.
        /// </summary>
        /// <param name="u_DateAndTime">Vstupný parameter prevodu</param>
        /// <returns>DateTime</returns>
        /// <remarks></remarks>
        public static DateTime Convert_DateTime_ToDate(DateTime u_DateAndTime) => new DateTime(u_DateAndTime.Year, u_DateAndTime.Month, u_DateAndTime.Day);

        #endregion


        #region public static bool ContainsTime(DateTime u_Date)
        /// <summary>
        /// Funkca zistí či objekt DateTime obsahuje nejaké informácie o čase (čas nie je 00:00:00).
        /// </summary>
        /// <param name="u_Date">Vstupný objekt DateTime na kontrolu, či obsahuje informácie o čase</param>
        /// <returns>true - informácie o čase sú prítomné, inak je vrátené False </returns>
        public static bool ContainsTime(DateTime u_Date) {
            bool bResult = false;

            #region Presádzka
            // Ticks below a millisecond are ignored, e.g. 00:00:00.0004 counts as no time.
            if (u_Date.Year == 1 & u_Date.Month == 1 & u_Date.Day == 1) {
                if (u_Date.Hour == 0 & u_Date.Minute == 0 & u_Date.Second == 0 & u_Date.Millisecond == 0) {
                    return false;
                }
                return true;
            }
            #endregion

            if (u_Date.Hour != 0 | u_Date.Minute != 0 | u_Date.Second != 0 | u_Date.Millisecond != 0) {
                return true;
            }

            return bResult;
        }
        #endregion


        #region public static DateTime Convert_DateTime_FromJSON(string u_JSONDateString)
        /// <summary>Funkcia prevedei reťazec pre typ DateTime z JSON do typu DateTime. u_JSONDateString musí byť tvaru Transform Date:"/Date(1575910800000+0100)/" as String</summary>
        /// <param name="u_JSONDateString">Reťazec dátumu zo JSON objektu</param>
        /// <param name="u_RemoveTimeInformation">Ak je true, odstráni z prevádzaného dátumu informácie o čase Napríklad </param>
        /// <returns>Dátum; pri chybe prevodu predvolená hodnota DateTime</returns>
        public static DateTime Convert_DateTime_FromJSON(string u_JSONDateString, bool u_RemoveTimeInformation = false) {
            // The epoch has unspecified kind and the offset is dropped, so the result is the UTC
            // time of the stamp, not shifted by the offset.
            DateTime vObject = new DateTime(1970, 1, 1);
            //Slúži na prevod reťazov pozadia funkcie

            try {
                //Odstránenie nepotrebných častí reťazca
                if (string.IsNullOrEmpty(u_JSONDateString) || u_JSONDateString == "null") {
                    // Returns default(DateTime), not the epoch.
                    return default;
                }
                string vJSON = u_JSONDateString.Replace("/Date(", "").Replace(")/", "");
                //Odstránenie časového posunu (+hhmm alebo -hhmm) za číslom
                int vOffset = vJSON.IndexOfAny(new[] { '+', '-' }, 1);
                if (vOffset > 0) {
                    vJSON = vJSON.Substring(0, vOffset);
                }
                // A non-numeric remainder throws and ends in default.
                vObject = vObject.AddMilliseconds(Convert.ToInt64(vJSON));


                //Zmazanie informácií o čase 
                if (u_RemoveTimeInformation && ContainsTime(vObject)) {
                    vObject = Convert_DateTime_ToDate(vObject);
                }

                return vObject;

            }
            catch (Exception e) {
                Console.WriteLine("DateAndTime Convert_DateTime_fromJSON Error " + e.Message);
                return default;
            }
        }
        #endregion


        #region public static string Convert_DateTime_ToSOAP(DateTime u_Date)
        /// <summary>
        /// Funkcia prevedie reťazec dátumu pre SOAP do typu DateTime. Ak hodnota nie je zaslaná (= DateTime.MinValue) vráti sa , hodnota "0001-01-01T00:00:00" 
        /// Výstup funkcie:  u_Date musí byť tvaru "2022-10-15T00:00:00"
        /// </summary>
        /// <param name="u_Date">Reťazec dátumu pre dotaníkový server musí byť tvaru Format: "2022-10-15T00:00:00"
        /// </param>
        /// <example> 
        /// Mapping object.TransformDate = Transform.Convert_DateTime_ToSOAPDateTime(DateTime u_Date)
        ///                                vráti napríklad ako String  "2022-10-15T00:00:00"
        /// </example>
        /// <returns>Reťazec dátumu pre dotaníkový server of Return value is String</returns>
        public static string Convert_DateTime_ToSOAP(DateTime u_Date) {

            const string cNULLDateTimeSOAP = "0001-01-01T00:00:00";

            // default equals MinValue, so both give the SOAP null literal.
            if (u_Date == default) {
                return cNULLDateTimeSOAP;
            }

            ///Format: "2022-10-15T00:00:00
            return u_Date.ToString("yyyy-MM-ddTHH:mm:ss");



        }
        #endregion


        #region public static DateTime Convert_DateTime_FromSOAP(string u_SOAPDateString)
        /// <summary>Funkcia prevedei reťazec pre typ DateTime z SOAP do typu DateTime. u_SOAPDateString musí byť tvaru Transform "2022-10-15T00:00:00.000+0100" as String</summary>
        /// <param name="u_SOAPDateString">Reťazec dátumu zo SOAP objektu</param>
        /// <param name="u_RemoveTimeInformation">Ak je true, odstráni z prevádzaného dátumu informácie o čase Napríklad </param>
        /// <returns>Reazec dátumu pre dotaníkový server</returns>
        public static DateTime Convert_DateTime_FromSOAP(string u_SOAPDateString, bool u_RemoveTimeInformation = false) {

            ///SOAP NULL 	"0001-01-01T00:00:00"

            //Slúži na prevod reťazov pozadia funkcie
            if (string.IsNullOrEmpty(u_SOAPDateString) || u_SOAPDateString.StartsWith("0001-01-01")) {
                // Any string starting with the SOAP null date counts as no value.
                return default;
            }

            DateTime vObject = default;
            try {
                //Odstránenie nepotrebných častí reťazca
                if (u_SOAPDateString.EndsWith("z") || u_SOAPDateString.EndsWith("Z")) {
                    // Exactly three fractional digits must come before Z. Other layouts throw and
                    // leave default.
                    vObject = DateTime.ParseExact(u_SOAPDateString, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
                }
                else {
                    //Tvar bez časového posunu alebo s milisekundami a posunom (+0100); čas sa berie tak, ako je zapísaný
                    vObject = DateTimeOffset.ParseExact(u_SOAPDateString, new[] { "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.fffzzz" }, CultureInfo.InvariantCulture, DateTimeStyles.None).DateTime;
                }

                //Zmazanie informácií o čase 
                if (u_RemoveTimeInformation && ContainsTime(vObject)) {
                    vObject = Convert_DateTime_ToDate(vObject);
                }
            }
            catch (Exception) {
            }

            // Parse failures are swallowed, so bad input gives default(DateTime).
            return vObject;
        }
        #endregion


        #region public static DateTime RoundMinute(DateTime u_DateTime, int u_MinutesInterval, enm_RoundingDirection u_Direction)
        /// <summary>
        /// Rounds to a multiple of u_MinutesInterval counted within the hour. default input returns
        /// default.
        /// </summary>
        public static DateTime RoundMinute(DateTime u_DateTime, int u_MinutesInterval, enm_RoundingDirection u_Direction) {
            DateTime vResult;
            DateTime vDateTimeRounded;
            int vModulo;
            if (u_DateTime == default) {
                return default;
            }

            // An interval of 1 or less returns the input unchanged, seconds included.
            if (u_MinutesInterval <= 1) { return u_DateTime; }

            // Seconds and milliseconds are dropped first, so a minute that is already a multiple
            // returns the truncated time.
            vDateTimeRounded = new DateTime(u_DateTime.Year, u_DateTime.Month, u_DateTime.Day, u_DateTime.Hour, u_DateTime.Minute, 0);

            // The remainder restarts each hour, so intervals that do not divide 60 align to the
            // full hour, e.g. 10:23 with 15 gives 8: Up 10:30, Down 10:15, Math 10:30.
            vModulo = u_DateTime.Minute % u_MinutesInterval;
            if (vModulo == 0) { return vDateTimeRounded; }

            switch (u_Direction) {
                case enm_RoundingDirection.Up:
                    // May cross into the next hour or day. AddMinutes carries it.
                    vResult = vDateTimeRounded.AddMinutes(u_MinutesInterval - vModulo);
                    break;
                case enm_RoundingDirection.Down:
                    vResult = vDateTimeRounded.AddMinutes(-1 * vModulo);
                    break;
                default:
                    //Matematicky
                    if (vModulo >= (u_MinutesInterval / 2d)) {
                        vResult = vDateTimeRounded.AddMinutes(u_MinutesInterval - vModulo);
                    }
                    else {
                        vResult = vDateTimeRounded.AddMinutes(-1 * vModulo);
                    }

                    break;
            }
            return vResult;
        }
        #endregion


        #region public static string Convert_DateTime_ToString(DateTime u_Value)
        /// <summary>
        /// Vstup je DateTime , výstup je string dd.mm.yyyy HH:mm:ss.
        /// </summary>
        /// <param name="u_Value">Vstupný parameter prevodu</param>
        /// <returns>string</returns>
        public static string Convert_DateTime_ToString(DateTime u_Value) {
            // Both MinValue and MaxValue count as no value and give null.
            if ((u_Value == DateTime.MinValue || u_Value == DateTime.MaxValue)) {
                return null;
            }

            return u_Value.ToString("dd.MM.yyyy HH:mm:ss");
        }
        #endregion


        #region public enum enm_InsertTimeMode
        /// <summary>Mod vstupu dátum a času </summary>
        public enum enm_InsertTimeMode {
            /// <summary>
            /// The Auto modes show the time only when ContainsTime finds one.
            /// </summary>
            AlwaysWithSeconds,
            AlwaysWithoutSeconds,
            AutoWithSeconds,
            AutoWithoutSeconds
        }
        #endregion


        #region public enum enm_RoundingDirection
        /// <summary>Smer zaokrúhlenia minút</summary>
        public enum enm_RoundingDirection {
            /// <summary>Nahor</summary>
            Up = 0,

            /// <summary>Nadol</summary>
            Down = 1,

            /// <summary>Matematicky</summary>
            Math = 2
        }
        #endregion


        #region public static string Convert_DateTime_ToString(DateTime u_Value, enm_InsertTimeMode u_InsertTimeMode)
        /// <summary>
        /// Slúži na vstup dátumu s/bez sekund podľa enummodu (DD.MM.RRRR [HH:MM:SS]).
        /// </summary>
        /// <param name="u_Value">Vstupný parameter prevodu</param>
        /// <param name="u_InsertTimeMode"></param>
        /// <returns>string</returns>
        public static string Convert_DateTime_ToString(DateTime u_Value, enm_InsertTimeMode u_InsertTimeMode) {
            if ((u_Value == DateTime.MinValue || u_Value == DateTime.MaxValue)) {
                return null;
            }

            string vResult = string.Empty;
            switch (u_InsertTimeMode) {
                case enm_InsertTimeMode.AlwaysWithSeconds:
                    vResult = u_Value.ToString("dd.MM.yyyy HH:mm:ss");
                    break;
                case enm_InsertTimeMode.AlwaysWithoutSeconds:
                    vResult = u_Value.ToString("dd.MM.yyyy HH:mm");
                    break;
                case enm_InsertTimeMode.AutoWithSeconds:
                    if (ContainsTime(u_Value)) {
                        vResult = u_Value.ToString("dd.MM.yyyy HH:mm:ss");
                    }
                    else {
                        vResult = u_Value.ToString("dd.MM.yyyy");
                    }

                    break;
                case enm_InsertTimeMode.AutoWithoutSeconds:
                    if (ContainsTime(u_Value)) {
                        vResult = u_Value.ToString("dd.MM.yyyy HH:mm");
                    }
                    else {
                        vResult = u_Value.ToString("dd.MM.yyyy");
                    }

                    break;
                default:
                    vResult = u_Value.ToString("dd.MM.yyyy HH:mm:ss");
                    // Any value outside the four modes throws.
                    throw new Exception("Chybný parameter 'u_InsertTimeMode' funkcie 'Convert_DateTime_ToString'.");
            }
            return vResult;
        }
        #endregion


        #region public static bool IsOlderThanOneDay(DateTime dateTime)
        /// <summary>Kontroluje či je dátum starší ako 24 hodín</summary>
        /// <param name="dateTime">DateTime</param>
        /// <returns>True ak je dátum starší ako 24 hodín</returns>
        public static bool IsOlderThanOneDay(DateTime dateTime) {
            try {
                // The input is read as UTC, since it is subtracted from UtcNow whatever its Kind.
                // Future times give false.
                TimeSpan until = DateTime.UtcNow - dateTime;
                if (until.TotalDays >= 1) {
                    return true;
                }

                return false;
            }
            catch {
                // An error counts as older than a day.
                return true;
            }
        }
        #endregion
    }
}
