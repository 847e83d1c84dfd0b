/*
 * Response message for adding a product to a category; it declares no properties of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [TypeScriptMessage]
    public class AddProductToCategoryResponse: AbstractMessage
    {
        public AddProductToCategoryResponse()
        {
        }
    }
}
