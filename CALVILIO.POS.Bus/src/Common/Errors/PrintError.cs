using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Common.Errors
{
    /// <summary>
    /// Has no id field, only a text shown to the user.
    /// </summary>
    public class PrintError : ErrorMessage
    {
        /// <summary>
        /// Missatge que es mostrarà a l'usuari que ha demanat la impressió del document
        /// </summary>
        public String Message
        {
            get;
            set;
        }
    }
}
