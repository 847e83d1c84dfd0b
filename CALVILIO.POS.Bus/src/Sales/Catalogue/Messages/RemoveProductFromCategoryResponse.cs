/*
 * Empty reply to the remove-product-from-category request, with only an empty constructor.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages;

using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;

#pragma warning disable

[TypeScriptMessage]
public class RemoveProductFromCategoryResponse: AbstractMessage
{
    public RemoveProductFromCategoryResponse ()
    {
    }
}
