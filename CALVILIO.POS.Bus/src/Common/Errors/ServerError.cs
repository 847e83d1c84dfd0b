using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    /// <summary>
    /// Error que es produeix quan el servidor retorna
    /// una resposta 500
    /// </summary>
    public class ServerError : ErrorMessage
    {
        /// <summary>
        /// Text sent back to the client in place of the failed response.
        /// </summary>
        public String Message {
            get;
            set;
        }
    }
}
