/*
 * Exception with an optional LicenseErrorType.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class LicenseException : Exception
    {
        public LicenseErrorType ErrorType { get; }

        /// <summary>
        /// Built without an error type, ErrorType keeps its default enum value, as in the
        /// inner-exception constructor.
        /// </summary>
        public LicenseException() { }

        public LicenseException(string message, LicenseErrorType errorType) : base(message)
        {
            ErrorType = errorType;
        }

        public LicenseException(string message, Exception innerException) : base(message, innerException) { }
    }
}
