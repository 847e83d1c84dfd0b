/*
 * Request for the recipe ingredients of one sale format, named by SaleFormatId, which starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetRecipeIngredientsRequest : AbstractMessage
    {
        public GetRecipeIngredientsRequest()
        {
            SaleFormatId = 0;
        }

        public int SaleFormatId { get; set; }
    }
}
