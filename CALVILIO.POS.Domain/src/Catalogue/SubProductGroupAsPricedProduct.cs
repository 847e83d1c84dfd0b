using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Catalogue;

/// <summary>
/// A sub-family listed among a family's products, as a button that opens it: no sale format, no
/// price and no VAT.
/// </summary>
public class SubFamilyAsPricedProduct : PricedProduct
{
    public SubFamilyAsPricedProduct(int id, string name, Style style)
        : base(id, name, name, 0, 0, string.Empty, 1m, false, style, null, null, null, null, true, false, false, null, null, 0,
               false, ProductPrintMode.IfHasPrice, false, false, false, true, false, string.Empty, false, false, false, ProductOrigin.Inventory, string.Empty)
    {
    }
}

/// <summary>
/// A sub-category listed among a category's products, as a button that opens it.
/// </summary>
public class SubCategoryAsPricedProduct : PricedProduct
{
    public SubCategoryAsPricedProduct(int id, string name, Style style)
        : base(id, name, string.Empty, 0, 0, string.Empty, 1m, false, style, null, null, null, null, true, false, false, null, null, 0,
               false, ProductPrintMode.IfHasPrice, false, false, false, true, false, string.Empty, false, false, false, ProductOrigin.Inventory, string.Empty)
    {
    }
}
