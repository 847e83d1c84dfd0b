/*
 * Exception that must always be constructed with a message.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class ProductNotAvailableException : Exception
    {
        public ProductNotAvailableException(string message) : base(message)
        {
        }
    }
}
