/*
 * Four product origins with localization keys; Inventory is zero and the default, and the two
 * recipe members split automatic from manual.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Ordering
{
    public enum ProductOrigin
    {
        [LocalizableDescription("ENUM_PRODUCT_ORIGIN_INVENTORY")]
        Inventory = 0,
        [LocalizableDescription("ENUM_PRODUCT_ORIGIN_PURCHASE")]
        Purchase = 1,
        [LocalizableDescription("ENUM_PRODUCT_ORIGIN_RECIPE_AUTO")]
        RecipeAuto = 2,
        [LocalizableDescription("ENUM_PRODUCT_ORIGIN_RECIPE_MANUAL")]
        RecipeManual = 3
    }
}
