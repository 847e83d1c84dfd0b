/*
 * Response message carrying one Email string, empty by default, so an unset reply holds an empty
 * string rather than null.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSupplierEmailResponse : PosMessages.AbstractMessage
    {
        public GetSupplierEmailResponse()
        {
            // default values
            Email = string.Empty;
        }

        public string Email { get; set; }
    }
}
