/*
 * Builds payme.sk payment links whose validation depends on a PaymentType chosen once in Create.
 * For static QR (q) and person-to-person (p) types, an invalid or missing amount, currency or
 * payment identification is skipped instead of throwing, and Build requires only IBAN and CN;
 * other types also need AM and CC. A due date is stored only for person-to-person payments. Build
 * puts the version and type in the URL path rather than in the query.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Web;
using System.Collections.Specialized;

namespace Solletia.Basic.Drawing.QRCode.Data.PayMe
{
    /// <summary>
    /// The private constructor allows only the four static instances, so the builder compares types
    /// by reference, and Value is the single character placed in the link path.
    /// </summary>
    public class PaymentType
    {
        public readonly char Value;

        private PaymentType(char value)
        {
            this.Value = value;
        }

        public static readonly PaymentType m_DynamicQrPayment = new PaymentType('m');
        public static readonly PaymentType e_Commerce = new PaymentType('e');
        public static readonly PaymentType q_StaticQrPayment = new PaymentType('q');
        public static readonly PaymentType p_PersonToPerson = new PaymentType('p');
    }

    /// <summary>Deklarácia triedy pre vytvorenie PayMe URI link pre Payme.sk - PayMe v.2</summary>
    public class PaymentLinkBuilderV2
    {
        /// <summary>Adresa pre PayMe platbu - Platby s QR kódom</summary>
        public const string PaymentLinkDomain = "payme.sk";

        /// <summary>Názov QR kódu</summary>
        public const string CONST_QRCODE_NAME = "PayMe v.2.0";

        /// <summary>
        /// ToString of this collection yields the URL-encoded query that Build attaches.
        /// </summary>
        private NameValueCollection query = HttpUtility.ParseQueryString(string.Empty);

        private const string paymentScheme = "PME";

        private PaymentType paymentType;
        /// <summary>
        /// Required query keys for the q and p types versus all other types; Build picks one set by
        /// paymentType.
        /// </summary>
        private static readonly IEnumerable<string> mandatoryNoAmount = new string[] { "IBAN", "CN" };
        private static readonly IEnumerable<string> mandatoryAmount = new string[] { "IBAN", "CN", "AM", "CC" };

        public static PaymentLinkBuilderV2 Create(PaymentType paymentType)
        {
            var builder = new PaymentLinkBuilderV2();
            // paymentType is set before any With call, which matters because WithAmount,
            // WithCurrencyCode, WithDueDate and WithPaymentIdentification read it.
            return builder.WithPaymentType(paymentType);
        }

        private PaymentLinkBuilderV2 WithPaymentType(PaymentType paymentType)
        {
            this.paymentType = paymentType;
            return this;
        }

        public PaymentLinkBuilderV2 WithIBAN(string iban)
        {
            if (string.IsNullOrEmpty(iban))
            {
                // A null or empty IBAN throws for every payment type.
                throw new ArgumentException("Nenastavená hodnota parametra 'IBAN'.");
            }
            else
            {
                string patern;
                if (iban.StartsWith("SK"))
                {
                    // Slovak IBANs must be SK followed by exactly 22 digits, 24 characters in all.
                    patern = @"^SK[0-9]{2}[0-9]{4}[0-9]{6}[0-9]{10}$";
                }
                else
                {
                    //Slovensko je zatiaľ jediná krajina, kde IBAN beží v plnej prevázkde
                    //Pokiaľ chcem spraviť platby pre iné krajiny, treba urobiť formatovanie podľa šablóny
                    //sa odporúca - rozsireny_format_prenosu_co_ict.pdf
                    patern = @"[A-Z]{2,2}[0-9]{2,2}[a-zA-Z0-9]{1,30}$";
                }

                if (!Regex.IsMatch(iban, patern))
                {
                    throw new ArgumentException("Neplatná hodnota parametra 'IBAN'.");
                }

                query["IBAN"] = iban;
            }
            return this;
        }

        public PaymentLinkBuilderV2 WithAmount(decimal amount)
        {
            // The exclusive 999999.995 limit keeps the two-decimal text below 1000000.00.
            if ((amount > 0) & (amount < 999999.995M))
            {
                query["AM"] = amount.ToString("0.00", GetNumberFormat());
            }
            else
            {
                // For q and p types a zero, negative or too-large amount is dropped without error,
                // leaving AM unset.
                if (paymentType == PaymentType.q_StaticQrPayment || paymentType == PaymentType.p_PersonToPerson)
                {
                    return this;
                }

                throw new ArgumentException("Neplatná hodnota parametra 'Amount'.");
            }
            return this;
        }

        public PaymentLinkBuilderV2 WithCurrencyCode(string currencyCode)
        {
            if (currencyCode == "EUR")
            {
                query["CC"] = currencyCode;
            }
            else
            {
                // WithAmount has to come first: a currency other than EUR, or none, is tolerated
                // only for q and p types and only while AM is still empty, so with an amount
                // already stored it throws.
                string am_parameter = query.Get("AM");
                if ((paymentType == PaymentType.q_StaticQrPayment || paymentType == PaymentType.p_PersonToPerson)
                    && string.IsNullOrWhiteSpace(am_parameter))
                {
                    return this;
                }
                throw new ArgumentException("Neplatná hodnota parametra 'Currency code'.");
            }
            return this;
        }

        public PaymentLinkBuilderV2 WithCreditorName(string name)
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

        public PaymentLinkBuilderV2 WithDueDate(DateTime dueDate)
        {
            // For every type except person-to-person the due date is ignored without any
            // validation.
            if (paymentType != PaymentType.p_PersonToPerson)
            {
                return this;
            }

            // The window runs from today to twelve months ahead, judged against local midnight.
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

        public PaymentLinkBuilderV2 WithPaymentIdentification(string pi)
        {
            // Stored as given when 1 to 35 characters, with no truncation or pattern check;
            // otherwise skipped for q and p and rejected for other types.
            if (!string.IsNullOrEmpty(pi) && pi.Length <= 35)
            {
                query["PI"] = pi;
            }
            else
            {
                if (paymentType == PaymentType.q_StaticQrPayment || paymentType == PaymentType.p_PersonToPerson)
                {
                    return this;
                }

                throw new ArgumentException("Neplatná hodnota parametra 'Payment identification'.");
            }
            return this;
        }

        public PaymentLinkBuilderV2 WithMessage(string message)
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

        public PaymentLinkBuilderV2 WithMessageSymbols(string variable, string specified, string constant)
        {
            // Shares the MSG key with WithMessage, so the later call wins; null parts join as
            // empty.
            string msg = "/VS" + variable + "/SS" + specified + "/KS" + constant;
            if (msg.Length > 140)
            {
                msg = msg.Substring(0, 140);
            }
            query["MSG"] = msg;

            return this;
        }

        public PaymentLinkBuilderV2 RemoveDiacritical()
        {
            // Only values present at call time are converted.
            foreach (string key in query.AllKeys)
            {
                query[key] = Strings.RemoveDiacriticalsEx(query[key]);
            }

            return this;
        }

        public Uri Build()
        {
            // Example: a q link with only IBAN and CN passes, while an m or e link missing AM
            // throws naming AM, because IBAN and CN are checked before it.
            var mandatoryRequiredParameters = paymentType == PaymentType.q_StaticQrPayment || paymentType == PaymentType.p_PersonToPerson
                ? mandatoryNoAmount : mandatoryAmount;

            foreach (string key in mandatoryRequiredParameters)
            {
                if (string.IsNullOrWhiteSpace(query.Get(key)))
                {
                    throw new ArgumentException("Nenastavený povinný parameter '" + key + "'.");
                }
            }

            // The path becomes 2/q/PME for a static QR payment and carries the version and type,
            // so no V key is added to the query.
            return new UriBuilder(Uri.UriSchemeHttps, PaymentLinkDomain)
            {
                Path = $"2/{this.paymentType.Value}/{paymentScheme}",
                Query = query.ToString()
            }.Uri;
        }

        private static NumberFormatInfo GetNumberFormat()
        {
            // The invariant clone with a dot separator and no grouping keeps AM independent of the
            // thread culture.
            var formatInfo = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            formatInfo.NumberDecimalSeparator = ".";
            formatInfo.NumberGroupSeparator = "";
            formatInfo.NumberDecimalDigits = 2;
            return formatInfo;
        }
    }
}
