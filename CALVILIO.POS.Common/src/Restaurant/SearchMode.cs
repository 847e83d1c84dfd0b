/*
 * Chooses between searching by free text and browsing by product group.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum SearchMode
{
    [LocalizableDescription("ENUM_SEARCH_MODE_TEXT")]
    Text,

    [LocalizableDescription("ENUM_SEARCH_MODE_PRODUCT_GROUP")]
    ProductGroup
}
