/*
 * Bus request that sends new refund settings. Settings starts as an empty RefundSettingsDTO rather
 * than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class SetRefundSettingsRequest : AbstractMessage
    {
        public SetRefundSettingsRequest()
        {
            Settings = new RefundSettingsDTO();
        }

        [ProtoMember(1)]
        public RefundSettingsDTO Settings { get; set; }
    }
}
