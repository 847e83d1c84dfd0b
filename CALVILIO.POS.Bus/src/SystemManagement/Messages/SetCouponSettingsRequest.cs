/*
 * Bus request that sends new coupon settings. Settings starts as an empty CouponSettingsDTO rather
 * than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [ProtoContract]
    public class SetCouponSettingsRequest : AbstractMessage
    {
        public SetCouponSettingsRequest()
        {
            Settings = new CouponSettingsDTO();
        }

        [ProtoMember(1)]
        public CouponSettingsDTO Settings { get; set; }
    }
}
