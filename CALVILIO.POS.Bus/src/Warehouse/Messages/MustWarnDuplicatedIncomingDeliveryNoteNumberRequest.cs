/*
 * Carries two values, a supplier id and a supplier document number. Both start blank: SupplierId
 * at 0 and SupplierDocumentNumber as string.Empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class MustWarnDuplicatedIncomingDeliveryNoteNumberRequest : AbstractMessage
    {
        #region Properties

        // El id del proveedor al que se quiere agregar un remito
        public int SupplierId { get; set; }

        /// <summary>
        /// The class stores this text exactly as the caller sets it and does not trim it or change
        /// its case.
        /// </summary>
        public string SupplierDocumentNumber { get; set; }

        #endregion

        #region Constructors

        public MustWarnDuplicatedIncomingDeliveryNoteNumberRequest()
        {
            SupplierId = 0;
            SupplierDocumentNumber = string.Empty;
        }

        #endregion
    }
}
