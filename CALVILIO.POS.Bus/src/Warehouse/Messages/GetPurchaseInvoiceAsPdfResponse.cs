/*
 * Carries document bytes in Pdf. Pdf starts as an empty array, so an unset response yields zero
 * bytes rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchaseInvoiceAsPdfResponse : AbstractMessage
    {
        #region Properties

        public byte[] Pdf { get; set; }

        #endregion

        #region Constructors

        public GetPurchaseInvoiceAsPdfResponse()
        {
            Pdf = new byte[0];
        }

        #endregion
    }
}
