/*
 * Three price list sources without localization keys; FromSaleCenter is zero and is the default.
 */
namespace CALVILIO.POS.Common.Ordering
{
    public enum UsePriceList
    {
        FromSaleCenter = 0,
        FromCustomer = 1,
        FromUser = 2,
    }
}
