/*
 * Request message with one integer Id, assigned 0 by the constructor before the sender sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteInternalCustomerRequest : AbstractMessage
    {
        public CanDeleteInternalCustomerRequest()
        {
            Id = 0;
        }

        public int Id { get; set; }
    }
}
