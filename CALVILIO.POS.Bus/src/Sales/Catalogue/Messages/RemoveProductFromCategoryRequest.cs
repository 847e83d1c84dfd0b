/*
 * Identifies a product and the category to remove it from, both as integer ids that default to
 * zero.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class RemoveProductFromCategoryRequest: AbstractMessage
{
    public int CategoryId { get; set; }

    public int ProductId { get; set; }

    public RemoveProductFromCategoryRequest()
    {
        CategoryId = 0;
        ProductId = 0;
    }
}
