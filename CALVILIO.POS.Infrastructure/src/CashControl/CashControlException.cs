/*
 * Exception that carries a string error code and description alongside its message; the int
 * constructor turns a zero code into an empty string and passes it to the string constructor, and
 * ToString puts the bracketed ToErrorMessage result ahead of the base text.
 */
using System;
using System.Runtime.Serialization;

namespace CALVILIO.POS.Infrastructure.CashControl
{
    public class CashControlException : Exception
    {
        public string ErrorCode { get; private set; }
        public string ErrorDescription { get; private set; }

        /// <summary>
        /// Example: code 0 gives ErrorCode "" and 42 gives "42".
        /// </summary>
        public CashControlException(int errorCode, string errorDescription, string message) : this(errorCode == 0 ? "" : errorCode.ToString(), errorDescription, message) { }
        public CashControlException(string errorCode, string errorDescription, string message, Exception innerException = null) : base(message, innerException)
        {
            this.ErrorCode = errorCode;
            this.ErrorDescription = errorDescription;
        }

        /// <summary>
        /// Restores only base exception state, so ErrorCode and ErrorDescription stay null after
        /// deserialization.
        /// </summary>
        protected CashControlException(SerializationInfo info, StreamingContext context) : base(info, context) { }

        public override string ToString()
        {
            return string.Format("[{0}]\r\n{1}", this.ToErrorMessage(), base.ToString());
        }
    }
}
