/*
 * Request message with an int array Ids for checking more than one record; the constructor sets
 * System.Array.Empty, so Ids starts with zero entries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeletePriceListsRequest : AbstractMessage
    {
        public CanDeletePriceListsRequest()
        {
            Ids = System.Array.Empty<int>();
        }

        public int[] Ids { get; set; }
    }
}
