/*
 * Exception type with the usual constructors: inner exception with message, message only, or none.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class ExcelIntegrationException : Exception
    {
        public ExcelIntegrationException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public ExcelIntegrationException(string message) : base(message)
        {
        }

        public ExcelIntegrationException()
        {
        }
    }
}
