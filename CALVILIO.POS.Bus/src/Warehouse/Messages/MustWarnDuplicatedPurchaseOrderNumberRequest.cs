using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Asks whether a supplier already has a purchase order with this document number.
    /// </summary>
    [TypeScriptMessage]
    public class MustWarnDuplicatedPurchaseOrderNumberRequest : AbstractMessage
    {
        #region Properties

        // El id del proveedor al que se quiere agregar un pedido de compra
        public int SupplierId { get; set; }

        public string SupplierDocumentNumber { get; set; }

        #endregion

        #region Constructors

        public MustWarnDuplicatedPurchaseOrderNumberRequest()
        {
            // Zero supplier and empty number are the unset defaults.
            SupplierId = 0;
            SupplierDocumentNumber = string.Empty;
        }

        #endregion
    }
}
