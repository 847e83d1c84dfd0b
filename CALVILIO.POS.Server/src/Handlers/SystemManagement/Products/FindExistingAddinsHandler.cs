/*
 * Looks up existing addins matching the request text through IProductLoader and returns them in a
 * FindExistingAddinsResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class FindExistingAddinsHandler : AutoCommitMessageHandler<FindExistingAddinsRequest>
    {
        private readonly IProductLoader loader;

        public FindExistingAddinsHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(FindExistingAddinsRequest request)
        {
            // The loader result is passed on as is, without filtering or materializing, so its
            // order and content are those the loader produced.
            var addins = loader.FindExistingAddins(request.Text);
            return new FindExistingAddinsResponse { Addins = addins };
        }
    }
}
