/*
 * Returns all products, forwarding IncludePrices and MaxProducts to the loader. Unlike the
 * auto-commit handlers, it opens and ends its own transaction in Handle.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class GetAllProductsHandler : AbstractMessageHandler<GetAllProductsRequest>
    {
        private readonly IProductLoader loader;

        public GetAllProductsHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        public override AbstractMessage Handle(GetAllProductsRequest message)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var all = loader.FindAllProducts(message.IncludePrices, message.MaxProducts);
                // The load only reads, so the transaction is rolled back before the response is
                // built; the loaded data is already held in all.
                transaction.Rollback();
                return new GetAllProductsResponse
                {
                    All = all
                };
            }
        }
    }
}
