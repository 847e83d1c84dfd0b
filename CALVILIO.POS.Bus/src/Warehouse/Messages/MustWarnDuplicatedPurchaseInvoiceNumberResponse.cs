/*
 * Returns a single bool, DocumentNumberExists, which defaults to false. An unset reply therefore
 * looks the same as one reporting that the number does not exist.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class MustWarnDuplicatedPurchaseInvoiceNumberResponse 
        : AbstractMessage
    {
        #region Properties

        public bool DocumentNumberExists { get; set; }

        #endregion

        #region Constructors

        public MustWarnDuplicatedPurchaseInvoiceNumberResponse()
        {
            DocumentNumberExists = false;
        }

        #endregion
    }
}
