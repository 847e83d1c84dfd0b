/*
 * Searches sale formats within a group by text and returns them; the loader result goes into the
 * SaleFormats property even though the local variable is called products.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindSaleFormatInGroupByTextHandler :
        AutoCommitMessageHandler<FindSaleFormatsInGroupByTextRequest>
    {
        private readonly IProductLoader loader;

        public FindSaleFormatInGroupByTextHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindSaleFormatsInGroupByTextRequest request)
        {
            // The text is forwarded unchanged; empty or null handling is left to the loader.
            var products = loader.FindSaleFormatsInGroupByText(request.Text);
            return new FindSaleFormatsInGroupByTextResponse { SaleFormats = products };
        }
    }
}
