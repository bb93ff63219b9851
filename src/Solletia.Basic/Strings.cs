using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Solletia.Basic {
    /// <summary>Trieda obsahuje funkcie na prácu s Stringom</summary>
    /// <remarks></remarks>
    public static class Strings {
        #region  comparer
        /// <summary>
        /// Culture-aware comparer whose equality and hash agree. GetHashCode uses the sort key
        /// under the same options, so strings that Compare as equal also hash equal, as Dictionary
        /// and HashSet require.
        /// </summary>
        public class StringComparerCustom : StringComparer {
            /// <summary>
            /// IgnoreNonSpace makes "Čaj" and "caj" equal. The Symbols variant also ignores
            /// whitespace and punctuation.
            /// </summary>
            public static StringComparer IgnoreCaseNonSpace { get; private set; } = new StringComparerCustom(CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);
            public static StringComparer IgnoreCaseNonSpaceSymbols { get; private set; } = new StringComparerCustom(CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols);
            private readonly CompareOptions lc_CompareOption;
            private readonly CompareInfo lc_CompareInfo;


            public StringComparerCustom(CompareOptions u_CompareOption, CultureInfo u_Culture = null) {
                lc_CompareOption = u_CompareOption;
                // A null culture means the invariant culture, not the current one.
                lc_CompareInfo = (u_Culture == null ? CultureInfo.InvariantCulture : u_Culture).CompareInfo;
            }


            public override int Compare(string x, string y) => lc_CompareInfo.Compare(x, y, lc_CompareOption);


            public override bool Equals(string x, string y) => lc_CompareInfo.Compare(x, y, lc_CompareOption) == 0;


            /// <summary>
            /// GetSortKey throws on null, while Compare and Equals accept null.
            /// </summary>
            public override int GetHashCode(string obj) => lc_CompareInfo.GetSortKey(obj, lc_CompareOption).GetHashCode();
        }


        #endregion


        #region enum
        /// <summary>
        /// No member is 0, so default(enm_StringSeparator_UsingTypes) matches neither, and
        /// Convert_From_Array treats it like Behind.
        /// </summary>
        public enum enm_StringSeparator_UsingTypes {
            /// Separátor sa vkladá len medzi hodnoty
            Behind = 1,

            /// Separátor sa vkladá aj na začiatok a koniec
            Fill = 2
        }
        #endregion

        #region public static function InsertSpace
        /// <summary>Vloží medzeru alebo reťazec na zadanú dĺžku</summary>
        /// <param name="u_String">string</param>
        /// <param name="u_Lenght">Dĺžka , na ktorú sa má doplniť medzera alebo prídavok znaku</param>
        /// <param name="u_InsertRight">Ak je True pridá medzery doprava inaient do ďava</param>
        /// <param name="u_UseChar">Prídavok znaku, ktorý sa má doplniť na koniec reťazca, default je space</param>
        /// <returns>String</returns>
        public static string InsertSpace(string u_String, int u_Lenght, bool u_InsertRight = true, string u_UseChar = " ") {
            // Pads or truncates to exactly u_Lenght characters. InsertSpace("ab", 5, false, "0")
            // gives "000ab", and InsertSpace("abcdef", 3) gives "abc". A null string gives an
            // empty one.
            if (u_String == null) {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(u_UseChar) || u_UseChar.Length == 0) {
                u_UseChar = " ";
            }

            // Only the first character of u_UseChar is used.
            if (u_UseChar.Length > 1) {
                u_UseChar = u_UseChar.Substring(0, 1);
            }

            if (u_String.Length >= u_Lenght) {
                // A zero or negative length always lands here and gives an empty string.
                if (u_Lenght <= 0) {
                    return string.Empty;
                }

                return u_String.Substring(0, u_Lenght);
            }

            int vToInsert = u_Lenght - u_String.Length;

            string vInsertThis = new string(u_UseChar[0], vToInsert);

            if (u_InsertRight == true) {
                return u_String + vInsertThis;
            }

            return vInsertThis + u_String;
        }
        #endregion


        #region public static string RemoveDiacriticals(string u_Text)
        /// <summary>
        /// Odstráni diakritické znaky
        /// </summary>
        /// <param name="u_Text">Vstupný string</param>
        /// <returns></returns>
        public static string RemoveDiacriticalsEx(string u_Text) {
            string v_FormattedText = string.Empty;

            if (string.IsNullOrEmpty(u_Text)) {
                return v_FormattedText;
            }

            // FormD splits a letter like "č" into "c" plus a combining mark, and the loop drops
            // the mark: "Žltý kôň" gives "Zlty kon". Letters with no decomposition, such as "ł",
            // pass unchanged, and the result stays in FormD.
            var vNormalizedString = u_Text.Normalize(System.Text.NormalizationForm.FormD);
            var vStringBuilder = new StringBuilder();

            for (int i = 0; i < vNormalizedString.Length; i++) {
                if (CharUnicodeInfo.GetUnicodeCategory(vNormalizedString[i]) != UnicodeCategory.NonSpacingMark) {
                    vStringBuilder.Append(vNormalizedString[i]);
                }
            }

            return vStringBuilder.ToString();
        }
        #endregion


        #region public static Boolean StringApendValue(String u_Value, String u_Value_Add, string u_Separator , bool u_IgnoreIfExists)
        /// <summary>
        /// Pridáva hodnotu do stringu s oddelovacom, overuje či sa na konci stringu nenachádza oddelovač.
        /// </summary>
        /// <param name="u_Value"> Reťazec, do ktorého sa vkladá ďalšia hodnota </param>
        /// <param name="u_Value_Add"> Reťazec, ktorý sa vkladá </param>
        /// <param name="u_Separator"> Oddelovací znak </param>
        /// <param name="u_IgnoreIfExists"> Ak je hodnota true, reťazec, ktorý sa vkladá, nebude vložený, ak už existuje vo vstupnom reťazci </param>
        public static string StringApendValue(string u_Value, string u_Value_Add, string u_Separator, bool u_IgnoreIfExists) {
            string vResult_String;
            // An empty u_Value returns u_Value_Add as it is, null included, with no separator.
            if (string.IsNullOrEmpty(u_Value)) {
                return u_Value_Add;
            }

            if (string.IsNullOrEmpty(u_Value_Add)) {
                return u_Value;
            }

            // A substring match is enough: "ab" is not added to "cab". IndexOf(string) compares
            // using the current culture.
            if ((u_IgnoreIfExists && u_Value.IndexOf(u_Value_Add) >= 0)) {
                return u_Value;
            }

            // A trailing separator is not doubled: ("a;", "b", ";") gives "a;b". u_Value must be
            // longer than the separator for this, so (";", "b", ";") gives ";;b". A null separator
            // throws.
            if (u_Value.Length - u_Separator.Length > 0 && u_Value.Substring(u_Value.Length - u_Separator.Length) == u_Separator) {
                vResult_String = u_Value + u_Value_Add;
            }
            else {
                vResult_String = u_Value + u_Separator + u_Value_Add;
            }

            return vResult_String;
        }
        #endregion


        #region public static string Convert_From_Array(IEnumerable<object> u_Value, char u_Separator = "|", bool u_Ignore_StringEmpty = true)
        /// <summary>
        /// Konvertuje reťazec IEnumerable<object> na String, s použitím separátora u_Separator
        /// </summary>
        /// <param name="u_Value">Prevedený objekt</param>
        /// <param name="u_SeparatorUsingType">Typ použitia separátora</param>
        /// <param name="u_Separator">Separátor</param>
        /// <param name="u_Ignore_StringEmpty">Vstupné prvky pole, ktoré sú prázdne neukladať</param>
        /// <returns></returns>
        public static string Convert_From_Array(IEnumerable<object> u_Value, enm_StringSeparator_UsingTypes u_SeparatorUsingType = enm_StringSeparator_UsingTypes.Behind, string u_Separator = "|", bool u_Ignore_StringEmpty = true) {
            // u_Value is enumerated twice, once by Count and once by foreach, so the sequence must
            // give the same items both times.
            if (u_Value == null || u_Value.Count() == 0) {
                return string.Empty;
            }

            var vStringList = new List<String>();
            foreach (var v_Item in u_Value) {
                // Null items are always skipped. u_Ignore_StringEmpty decides only on items whose
                // ToString is empty: {"a", null, "", 3} gives "a|3", or "a||3" when it is false.
                if (v_Item != null) {
                    var v_StringItem = v_Item.ToString();
                    if (u_Ignore_StringEmpty == false || !string.IsNullOrEmpty(v_StringItem)) {
                        vStringList.Add(v_StringItem);
                    }
                }
            }
            string vResult = string.Join(u_Separator, vStringList);

            if (string.IsNullOrEmpty(vResult)) {
                return string.Empty;
            }

            // Fill wraps a non-empty result, giving "|a|3|". An empty result stays empty.
            if (u_SeparatorUsingType == enm_StringSeparator_UsingTypes.Fill) {
                vResult = u_Separator + vResult + u_Separator;
            }

            return vResult;
        }
        #endregion
    }
}
