/*
 * Exception type with the three usual constructors: none, message only, or message and inner
 * exception.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class OperationException : Exception
    {
        public OperationException()
        {
        }

        public OperationException(string message)
            : base(message)
        {
        }

        public OperationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
