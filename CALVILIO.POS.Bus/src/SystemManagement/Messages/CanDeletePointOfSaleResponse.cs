/*
 * Response message with CanBeDeleted and Reason; both get defaults in the constructor, false and
 * an empty string, so a blank reply reads as a refusal.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeletePointOfSaleResponse : AbstractMessage
    {
        public CanDeletePointOfSaleResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}
