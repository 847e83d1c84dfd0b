/*
 * Bus reply holding the coupon settings. Settings starts as an empty CouponSettingsDTO, so it is
 * not null on a new instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class GetCouponSettingsResponse : AbstractMessage
    {
        public GetCouponSettingsResponse()
        {
            Settings = new CouponSettingsDTO();
        }

        [ProtoMember(1)]
        public CouponSettingsDTO Settings { get; set; }
    }
}
