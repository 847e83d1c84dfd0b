/*
 * Exception type for too many active connections, offering the three usual exception constructors
 * and carrying no state of its own.
 */
using System;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;


namespace CALVILIO.POS.Server.Exceptions
{
    public class TooManyActiveConnectionsException : Exception
    {
        #region Constructors

        public TooManyActiveConnectionsException()
        {
        }

        public TooManyActiveConnectionsException(string message) : base(message)
        {
        }

        public TooManyActiveConnectionsException(string message, Exception innerException) : base(message, innerException)
        {
        }

        #endregion
    }
}
