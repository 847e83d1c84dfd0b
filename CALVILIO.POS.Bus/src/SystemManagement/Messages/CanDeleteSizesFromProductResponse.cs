/*
 * Response message with a CanBeDeleted flag and a Reason string, initialised in the constructor to
 * false and to an empty string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteSizesFromProductResponse : AbstractMessage
    {
        public CanDeleteSizesFromProductResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}
