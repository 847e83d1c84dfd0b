/*
 * Returns one bool, DocumentNumberExists, set to false by the constructor, so a reply that is
 * never filled in reports no existing number.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class MustWarnDuplicatedPurchaseOrderNumberResponse : AbstractMessage
    {
        #region Properties

        public bool DocumentNumberExists { get; set; }

        #endregion

        #region Constructors

        public MustWarnDuplicatedPurchaseOrderNumberResponse()
        {
            DocumentNumberExists = false;
        }

        #endregion
    }
}
