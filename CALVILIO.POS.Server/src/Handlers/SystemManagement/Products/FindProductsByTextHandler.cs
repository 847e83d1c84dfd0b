/*
 * Runs a text search for products through IProductLoader and returns the matches in a
 * FindProductsByTextResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindProductsByTextHandler : AutoCommitMessageHandler<FindProductsByTextRequest>
    {
        private readonly IProductLoader loader;

        public FindProductsByTextHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindProductsByTextRequest request)
        {
            // IncludePrices and MaxProducts are forwarded untouched, so any limit on result size
            // or price loading is applied by the loader.
            var products = loader.FindProductsByText(request.Text, request.IncludePrices, request.MaxProducts);
            return new FindProductsByTextResponse { Products = products };
        }
    }
}
