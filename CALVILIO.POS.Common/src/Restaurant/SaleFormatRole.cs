/*
 * Marks a sale format as a main item, an add-in, or a menu item, each with a localization key for
 * its label.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum SaleFormatRole
{
    [LocalizableDescription("ENUM_SALE_FORMAT_ROLE_MAIN")]
    Main,

    [LocalizableDescription("ENUM_SALE_FORMAT_ROLE_ADDIN")]
    Addin,

    [LocalizableDescription("ENUM_SALE_FORMAT_ROLE_MENU_ITEM")]
    MenuItem,
}
