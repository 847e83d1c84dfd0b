/*
 * Request message carrying a category id and a product id, both zero until the sender sets them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [TypeScriptMessage]
    public class AddProductToCategoryRequest: AbstractMessage
    {
        public AddProductToCategoryRequest()
        {
            CategoryId = 0;
            ProductId = 0;
        }

        public int CategoryId { get; set; }
        public int ProductId { get; set; }
    }
}
