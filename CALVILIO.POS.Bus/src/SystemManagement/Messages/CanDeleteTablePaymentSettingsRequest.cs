/*
 * Request message carrying a single integer Id that starts at 0 when constructed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CanDeleteTablePaymentSettingsRequest : AbstractMessage
    {
        public CanDeleteTablePaymentSettingsRequest()
        {
            Id = 0;
        }

        public int Id { get; set; }
    }
}
