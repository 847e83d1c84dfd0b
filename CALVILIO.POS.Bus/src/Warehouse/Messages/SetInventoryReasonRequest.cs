/*
 * Pairs an inventory id, starting at 0, with a Reason string starting as string.Empty. It mirrors
 * SetInventoryDateRequest, with text in place of a date.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SetInventoryReasonRequest : AbstractMessage
    {
        #region Properties

        public int InventoryId {get;set;}
        public string Reason { get; set; }

        #endregion

        #region Constructors

        public SetInventoryReasonRequest()
        {
            InventoryId = 0;
            Reason = string.Empty;
        }

        #endregion
    }
}
