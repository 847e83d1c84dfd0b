/*
 * Exception type with the three usual constructors: none, message only, or message and inner
 * exception.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class PrintException : Exception
    {
        public PrintException()
        {
        }

        public PrintException(string message)
            : base(message)
        {
        }

        public PrintException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
