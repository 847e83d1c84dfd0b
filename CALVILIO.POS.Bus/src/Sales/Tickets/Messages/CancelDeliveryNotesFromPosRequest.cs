/*
 * Request listing delivery note ids plus a ShouldPrint flag, which starts false. Unlike the admin
 * variant, it has no business day or POS id.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelDeliveryNotesFromPosRequest: AbstractMessage
    {
        public CancelDeliveryNotesFromPosRequest()
        {
            this.DeliveryNoteIds = new int[0];
            this.ShouldPrint = false;
        }

        public int[] DeliveryNoteIds { get; set; }
        public bool ShouldPrint { get; set; }
    }
}
