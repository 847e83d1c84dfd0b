/*
 * Coupon configuration sent over the bus as two product lists, the existing sale formats and the
 * coupon sale formats. Both start as empty arrays rather than null.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class CouponSettingsDTO
    {
        public CouponSettingsDTO()
        {
            ExistingSaleFormats = new ProductInListDTO[0];
            CouponSaleFormats = new ProductInListDTO[0];
        }

        [ProtoMember(1)]
        public ProductInListDTO[] ExistingSaleFormats { get; set; }

        [ProtoMember(2)]
        public ProductInListDTO[] CouponSaleFormats { get; set; }
    }
}
