/*
 * Exception type with the three usual constructors: none, message only, or message and inner
 * exception.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class InvalidPaymentException : Exception
    {
        public InvalidPaymentException()
        {
        }

        public InvalidPaymentException(string message)
            : base(message)
        {
        }

        public InvalidPaymentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
