using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response with the result of the compatibility between a supplier and a given warehouse.
    /// </summary>
    [DebuggerDisplay("AreCompatible = {AreCompatible}")]
    [TypeScriptMessage]
    public class AreSupplierAndWarehouseCompatibleResponse : AbstractMessage
    {
        /// <summary>
        /// If the supplier and the warehouse are compatible.
        /// </summary>
        public bool AreCompatible { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public AreSupplierAndWarehouseCompatibleResponse()
        {
            // Starts as false, so a response that is never set to true reports the supplier and
            // the warehouse as not compatible.
            AreCompatible = false;
        }
    }
}
