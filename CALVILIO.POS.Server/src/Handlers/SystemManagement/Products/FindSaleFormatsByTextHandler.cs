/*
 * Runs a text search over sale formats, forwarding IncludeMenus and IncludeSizeAndColor as flags,
 * and returns the matches in a FindSaleFormatsByTextResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindSaleFormatsByTextHandler : AutoCommitMessageHandler<FindSaleFormatsByTextRequest>
    {
        private readonly IProductLoader loader;

        public FindSaleFormatsByTextHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindSaleFormatsByTextRequest request)
        {
            // Argument order matters: text, then IncludeMenus, then IncludeSizeAndColor; swapping
            // the two booleans would still compile.
            var saleFormats = loader.FindSaleFormatsByText(request.Text, request.IncludeMenus, request.IncludeSizeAndColor);
            return new FindSaleFormatsByTextResponse { SaleFormats = saleFormats };
        }
    }
}
