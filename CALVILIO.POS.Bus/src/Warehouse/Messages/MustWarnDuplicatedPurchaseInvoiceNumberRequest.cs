/*
 * Has the same shape as the delivery note variant: SupplierId starts at 0 and
 * SupplierDocumentNumber starts as string.Empty, so neither is null on creation.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class MustWarnDuplicatedPurchaseInvoiceNumberRequest : AbstractMessage
    {
        #region Properties

        // El id del proveedor al que se quiere agregar una factura
        public int SupplierId { get; set; }

        public string SupplierDocumentNumber { get; set; }

        #endregion

        #region Constructors

        public MustWarnDuplicatedPurchaseInvoiceNumberRequest()
        {
            SupplierId = 0;
            SupplierDocumentNumber = string.Empty;
        }

        #endregion
    }
}
