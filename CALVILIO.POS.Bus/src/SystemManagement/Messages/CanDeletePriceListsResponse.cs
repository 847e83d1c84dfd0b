/*
 * Response message with one CanBeDeleted flag and one Reason string for the request, defaulted in
 * the constructor to false and empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeletePriceListsResponse : AbstractMessage
    {
        public CanDeletePriceListsResponse()
        {
            CanBeDeleted = false;
            Reason = string.Empty;
        }

        public bool CanBeDeleted { get; set; }
        public string Reason { get; set; }
    }
}
