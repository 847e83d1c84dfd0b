/*
 * Exception type with the three usual constructors: none, message only, or message and inner
 * exception.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class InvalidPriceListException : Exception
    {
        public InvalidPriceListException()
        {
        }

        public InvalidPriceListException(string message) : base(message)
        {
        }

        public InvalidPriceListException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
