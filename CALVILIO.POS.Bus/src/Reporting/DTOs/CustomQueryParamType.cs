/*
 * Value kinds a custom query parameter may declare: five plain types from Date to Bool, then kinds
 * named for records such as Family, Warehouse or User.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public enum CustomQueryParamType
    {
        Date,
        Int,
        String,
        Decimal,
        Bool,
        Family,
        Category,
        Supplier,
        PosGroup,
        Warehouse,
        PriceList,
        Product,
        SaleFormat,
        PreparationType,
        PreparationOrder,
        PaymentMethod,
        SaleCenter,
        Offer,
        NamedDiscount,
        User,
        Custom,
        TimeFrameGroup,
        Workplace
    }
}
