/*
 * Copies a coupon print template's id, name and column count into its list-row object.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Coupons;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class CouponPrintTemplateToCouponPrintTemplateInListMapper: IMapper<CouponPrintTemplate, CouponPrintTemplateInListDTO>
{
    public CouponPrintTemplateInListDTO Map(CouponPrintTemplate source)
    {
        return new CouponPrintTemplateInListDTO
        {
            Id = source.Id,
            Name = source.Name,
            NumberOfColumns = source.NumberOfColumns
        };
    }
}
