/*
 * Exception type with the three usual constructors: none, message only, or message and inner
 * exception.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class CommunicationException : Exception
    {
        public CommunicationException()
        {
        }

        public CommunicationException(string message)
            : base(message)
        {
        }

        public CommunicationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
