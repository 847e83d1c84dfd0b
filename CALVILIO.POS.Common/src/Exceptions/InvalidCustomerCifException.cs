/*
 * Exception for a customer identifier; it must always be given a message.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class InvalidCustomerCifException : Exception
    {
        public InvalidCustomerCifException(string message) : base(message) { }
    }
}
