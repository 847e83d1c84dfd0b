/*
 * Returns data-sheet texts for a list of product ids. The ids go straight to the provider, and its
 * result is put into the response without any filtering or mapping in this handler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetProductsDataSheetTextHandler : AutoCommitMessageHandler<GetProductsDataSheetTextRequest>
    {
        private readonly IProductDataSheetProvider provider;

        public GetProductsDataSheetTextHandler(IProductDataSheetProvider provider)
        {
            this.provider = provider;
        }

        protected override AbstractMessage Process(GetProductsDataSheetTextRequest request)
        {
            return new GetProductsDataSheetTextResponse()
            {
                Texts = provider.GetTextsFrom(request.ProductIds)
            };
        }
    }
}
