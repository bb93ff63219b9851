/*
 * Collects payment fields in a URL query collection and turns them into an https link on payme.sk.
 * Create seeds the version key V=1; each With method validates its input and either stores it
 * under a short key (IBAN, AM, CC, CN, DT, PI, MSG) or throws ArgumentException. RemoveDiacritical
 * rewrites only the values present when it is called, and Build checks that V, IBAN, AM, CC and CN
 * are set before producing the Uri with the encoded query.
 */
using System;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Web;
using System.Collections.Specialized;


namespace Solletia.Basic.Drawing.QRCode.Data.PayMe
{
    /// <summary>Deklarácia triedy pre vytvorenie PayMe URI link pre Payme.sk - PayMe v.1</summary>
    public class PaymentLinkBuilderV1
    {
        /// <summary>Adresa pre PayMe platbu - Platby s QR kódom</summary>
        public const string PaymentLinkDomain = "payme.sk";

        /// <summary>Názov QR kódu</summary>
        public const string CONST_QRCODE_NAME = "PayMe v.1.0";

        /// <summary>
        /// Created through HttpUtility.ParseQueryString so that ToString emits a URL-encoded query
        /// string, which Build uses as the link's query.
        /// </summary>
        private NameValueCollection query = HttpUtility.ParseQueryString(string.Empty);

        public static PaymentLinkBuilderV1 Create()
        {
            var builder = new PaymentLinkBuilderV1();
            builder.query["V"] = "1";
            return builder;
        }

        public PaymentLinkBuilderV1 WithIBAN(string iban)
        {
            // A null or empty IBAN is skipped here without error, but Build still rejects a link
            // without one.
            if (!string.IsNullOrEmpty(iban))
            {
                string patern;
                if (iban.StartsWith("SK"))
                {
                    // Slovak IBANs must be SK followed by exactly 22 digits, 24 characters in all;
                    // other countries are checked only against a generic letters-and-digits shape.
                    patern = @"^SK[0-9]{2}[0-9]{4}[0-9]{6}[0-9]{10}$";
                }
                else
                {
                    //Slovensko je zatiaľ jediná krajina, kde IBAN beží v plnej prevázkde
                    //Pokiaľ chcem spraviť platby pre iné krajiny, treba urobiť formatovanie podľa šablóny
                    //sa odporúca - rozsireny_format_prenosu_co_ict.pdf
                    patern = @"[A-Z]{2,2}[0-9]{2,2}[a-zA-Z0-9]{1,30}";
                }

                if (!Regex.IsMatch(iban, patern))
                {
                    throw new ArgumentException("Neplatná hodnota parametra 'IBAN'.");
                }
                query["IBAN"] = iban;
            }
            return this;
        }

        public PaymentLinkBuilderV1 WithAmount(decimal amount)
        {
            // The upper bound is exclusive at 999999.995 because formatting to two decimals rounds
            // and that value would print as 1000000.00; 999999.994 prints as 999999.99 and 12.5 as
            // 12.50.
            if ((amount > 0) & (amount < 999999.995M))
            {
                query["AM"] = amount.ToString("0.00", GetNumberFormat());
            }
            else
            {
                throw new ArgumentException("Neplatná hodnota parametra 'Amount'.");
            }
            return this;
        }

        public PaymentLinkBuilderV1 WithCurrencyCode(string currencyCode)
        {
            // Only the exact, case-sensitive string EUR is accepted.
            if (string.Equals(currencyCode, "EUR"))
            {
                query["CC"] = currencyCode;
            }
            else
            {
                throw new ArgumentException("Neplatná hodnota parametra 'Currency code'.");
            }
            return this;
        }

        public PaymentLinkBuilderV1 WithCreditorName(string name)
        {
            // The name must be 1 to 70 characters.
            if (!string.IsNullOrEmpty(name) && name.Length <= 70)
            {
                query["CN"] = name;
            }
            else
            {
                throw new ArgumentException("Neplatná hodnota parametra 'Creditor’s name'.");
            }
            return this;
        }

        public PaymentLinkBuilderV1 WithDueDate(DateTime dueDate)
        {
            // The window runs from today to the same date twelve months ahead, judged against
            // local midnight, and the date is written as eight digits yyyyMMdd.
            if (dueDate >= DateTime.Now.Date && dueDate <= DateTime.Now.Date.AddMonths(12)) //Valid for an year
            {
                query["DT"] = dueDate.ToString("yyyyMMdd");
            }
            else
            {
                throw new ArgumentException("Neplatná hodnota parametra 'Due date'.");
            }
            return this;
        }

        public PaymentLinkBuilderV1 WithPaymentIdentification(string pi)
        {
            if (!string.IsNullOrEmpty(pi))
            {
                //Limit max 35 znakov
                string patern = @"/VS[0-9]{0,10}/SS[0-9]{0,10}/KS[0-9]{0,4}";

                // Truncation to 35 happens before validation, so the cut value must still contain
                // the /VS.../SS.../KS... shape; /VS123/SS/KS0308 passes.
                if (pi.Length > 35)
                {
                    pi = pi.Substring(0, 35);
                }

                if (!Regex.IsMatch(pi, patern))
                {
                    throw new ArgumentException("Neplatná hodnota parametra 'Payment identification'.");
                }
                query["PI"] = pi;
            }
            return this;
        }

        public PaymentLinkBuilderV1 WithMessage(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                // Messages over 140 characters are cut, not rejected.
                if (message.Length > 140)
                {
                    message = message.Substring(0, 140);
                }
                query["MSG"] = message;
            }
            return this;
        }


        public PaymentLinkBuilderV1 WithMessageSymbols(string variable, string specified, string constant)
        {
            // Shares the MSG key with WithMessage, so whichever is called later wins; null parts
            // join as empty, so (123, null, 0308) gives /VS123/SS/KS0308.
            string msg = "/VS" + variable + "/SS" + specified + "/KS" + constant;
            if (msg.Length > 140)
            {
                msg = msg.Substring(0, 140);
            }
            query["MSG"] = msg;

            return this;
        }

        public PaymentLinkBuilderV1 RemoveDiacritical()
        {
            // Only values already in the collection are converted, so this belongs after the other
            // With calls.
            foreach (string key in query.AllKeys)
            {
                query[key] = Strings.RemoveDiacriticalsEx(query[key]);
            }

            return this;
        }

        public Uri Build()
        {
            var builder = new UriBuilder(Uri.UriSchemeHttps, PaymentLinkDomain);
            // DT, PI and MSG are optional; the first missing mandatory key is named in the
            // exception.
            string[] mandatory = new string[] { "V", "IBAN", "AM", "CC", "CN" };
            foreach (string key in mandatory)
            {
                if (string.IsNullOrWhiteSpace(query.Get(key)))
                {
                    throw new ArgumentException("Nenastavený povinný parameter '" + key + "'.");
                }
            }

            builder.Query = query.ToString();
            return builder.Uri;
        }

        private static NumberFormatInfo GetNumberFormat()
        {
            // A cloned invariant format with a dot separator and no grouping keeps AM independent
            // of the thread culture; the clone is needed because the invariant instance is
            // read-only.
            var formatInfo = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            formatInfo.NumberDecimalSeparator = ".";
            formatInfo.NumberGroupSeparator = "";
            formatInfo.NumberDecimalDigits = 2;
            return formatInfo;
        }


    }
}
