/*
 * Exception type with the three usual constructors: none, message only, or message and inner
 * exception.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class VersionCompatibilityException : Exception
    {
        public VersionCompatibilityException()
        {
        }

        public VersionCompatibilityException(string message)
            : base(message)
        {
        }

        public VersionCompatibilityException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
