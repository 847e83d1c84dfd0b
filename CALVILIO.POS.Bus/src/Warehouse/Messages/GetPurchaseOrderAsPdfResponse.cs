/*
 * Returns document bytes in Pdf. The constructor sets an empty array, so an unfilled response has
 * length zero rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchaseOrderAsPdfResponse : AbstractMessage
    {
        #region Properties

        public byte[] Pdf { get; set; }

        #endregion

        #region Constructors

        public GetPurchaseOrderAsPdfResponse()
        {
            Pdf = new byte[0];
        }

        #endregion
    }
}
