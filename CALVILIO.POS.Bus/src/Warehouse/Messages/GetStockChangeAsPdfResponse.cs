/*
 * Returns raw bytes in Pdf. The constructor sets an empty array, so an unfilled reply has zero
 * length rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetStockChangeAsPdfResponse : AbstractMessage
    {
        #region Properties

        public byte[] Pdf { get; set; }

        #endregion

        #region Constructors

        public GetStockChangeAsPdfResponse()
        {
            Pdf = new byte[0];
        }

        #endregion
    }
}
