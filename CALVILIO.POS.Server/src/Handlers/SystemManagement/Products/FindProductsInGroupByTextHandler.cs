/*
 * Searches products within a group by text through IProductLoader.FindInGroupByText and returns
 * the matches in a FindProductsInGroupByTextResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindProductsInGroupByTextHandler :
        AutoCommitMessageHandler<FindProductsInGroupByTextRequest>
    {
        private readonly IProductLoader loader;

        public FindProductsInGroupByTextHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductsInGroupByTextRequest request)
        {
            // Only request.Text is forwarded and no size limit is passed, so the number of results
            // depends entirely on the loader.
            var products = loader.FindInGroupByText(request.Text);
            return new FindProductsInGroupByTextResponse { Products = products };
        }
    }
}
