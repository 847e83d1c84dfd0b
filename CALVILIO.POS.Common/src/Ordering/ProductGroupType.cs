/*
 * Three product group kinds with localization keys; Family is zero, so an unset group type reads
 * as a family.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum ProductGroupType
    {
        [LocalizableDescription("ENUM_PRODUCT_GROUP_TYPE_FAMILY")]
        Family = 0,
        [LocalizableDescription("ENUM_PRODUCT_GROUP_TYPE_CATEGORY")]
        Category = 1,
        [LocalizableDescription("ENUM_PRODUCT_GROUP_TYPE_PRODUCT_FOR_DIRECT_SALE")]
        ProductForDirectSale = 2
    }
}
