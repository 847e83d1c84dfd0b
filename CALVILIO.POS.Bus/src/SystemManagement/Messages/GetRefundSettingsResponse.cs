/*
 * Bus reply holding the refund settings. Settings starts as an empty RefundSettingsDTO, so it is
 * not null on a new instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class GetRefundSettingsResponse : AbstractMessage
    {
        public GetRefundSettingsResponse()
        {
            Settings = new RefundSettingsDTO();
        }

        [ProtoMember(1)]
        public RefundSettingsDTO Settings { get; set; }
    }
}
