using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;

namespace CALVILIO.POS.Bus.Common.Errors
{
    /// <summary>
    /// Error que es produeix per problemes de llicències
    /// </summary>
    public class LicenseError : ErrorMessage
    {
        /// <summary>
        /// Free text; the client picks its translated message from ErrorType.
        /// </summary>
        public string Message { get; set; }
        
        /// <summary>
        /// Cal que pugues retornar el motiu de la impossibilitat de 
        /// cara al client, per escollir quin missatge desar-li per a la
        /// traducció
        /// </summary>
        public LicenseErrorType ErrorType { get; set; }
    }
}
