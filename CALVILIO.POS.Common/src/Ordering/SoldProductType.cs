/*
 * Three sold product roles with localization keys, separating plain products from menu headers and
 * their items; Standard is zero.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum SoldProductType
    {
        [LocalizableDescription("ENUM_SOLD_PRODUCT_TYPE_STANDARD")]
        Standard = 0,
        [LocalizableDescription("ENUM_SOLD_PRODUCT_TYPE_MENUHEADER")]
        MenuHeader = 1,
        [LocalizableDescription("ENUM_SOLD_PRODUCT_TYPE_MENUITEM")]
        MenuItem = 2
    }
}
