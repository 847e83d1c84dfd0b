/*
 * Request message carrying an int array Ids, not a single Id; the constructor sets an empty array,
 * so Ids starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteIncomingDeliveryNoteRequest : AbstractMessage
    {
        public CanDeleteIncomingDeliveryNoteRequest()
        {
            Ids = new int[0];
        }

        public int[] Ids { get; set; }
    }
}
