/*
 * Exception whose parameterless constructor uses a fixed Spanish message instead of the
 * localization lookup.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class FrozenPaymentsException : Exception
    {
        public FrozenPaymentsException() : this("No se puede completar la operación porque los pagos ya no pueden ser modificados") { }

        public FrozenPaymentsException(string message) : base(message) { }
    }
}
