/*
 * Response message with CanBeDeleted, false by default, whose text goes in a Message string rather
 * than a Reason property, starting as empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteWarehousesResponse : AbstractMessage
    {
        public CanDeleteWarehousesResponse()
        {
            CanBeDeleted = false;
            Message = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Message { get; set; }
    }
}
