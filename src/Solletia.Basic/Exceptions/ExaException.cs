/*
 * Exception used as an operation result: besides the message it carries a success flag and an
 * error number, and the static methods build or throw it.
 */
using System;

namespace Solletia.Basic.Exceptions
{
    /// <summary>Výsledok operácie: Result, chybové hlásenie a číslo chyby</summary>
    public class ExaException : Exception
    {
        /// <summary>
        /// No constructor or factory here sets it, so every instance starts as a failure until the
        /// caller sets true.
        /// </summary>
        public bool Result { get; set; }

        public int ErrNumber { get; set; }

        public ExaException(string u_Message, int u_ErrNumber, Exception u_InnerException = null) : base(u_Message, u_InnerException)
        {
            ErrNumber = u_ErrNumber;
        }

        public static ExaException GetDefault()
        {
            return new ExaException(string.Empty, 0);
        }

        public static ExaException Get(string u_Message, int u_ErrNumber)
        {
            return new ExaException(u_Message, u_ErrNumber);
        }

        /// <summary>
        /// Keeps the inner exception's number when it is an ExaException, otherwise 0; wrapping one
        /// numbered 1002 gives 1002.
        /// </summary>
        public static ExaException Get(string u_Message, Exception u_Exception)
        {
            return new ExaException(u_Message, (u_Exception as ExaException)?.ErrNumber ?? 0, u_Exception);
        }

        public static void Throw(string u_Message, int u_ErrNumber)
        {
            throw Get(u_Message, u_ErrNumber);
        }
    }
}
