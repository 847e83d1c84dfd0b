/*
 * Request message with an int array Ids; the constructor assigns an empty array, so a new request
 * lists no Ids.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteWarehousesRequest : AbstractMessage
    {
        public CanDeleteWarehousesRequest()
        {
            Ids = new int[0];
        }

        public int[] Ids { get; set; }
    }
}
