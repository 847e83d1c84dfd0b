/*
 * Request listing delivery note ids, with a business day and a closing POS id. The id array starts
 * empty.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [CALVILIO.POS.Common.TypeScriptMessage]
    public class CancelDeliveryNotesFromAdminRequest: AbstractMessage
    {
        public CancelDeliveryNotesFromAdminRequest()
        {
            this.DeliveryNoteIds = new int[0];
            // DateTime is not nullable here, so BusinessDay starts at DateTime.MinValue, and an
            // unset day is sent as that minimum rather than as null.
            this.BusinessDay = DateTime.MinValue;
            this.ClosingPosId = 0;
        }

        public int[] DeliveryNoteIds { get; set; }
        public DateTime BusinessDay { get; set; }
        public int ClosingPosId { get; set; }
    }
}
