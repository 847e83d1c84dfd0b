/*
 * Answers a recent-sales query for one customer by passing the request's customer id to the
 * product loader. The loader's result is placed in the response as it is, with no filtering or
 * mapping here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class GetRecentSalesByCustomerHandler : AutoCommitMessageHandler<GetRecentSalesByCustomerRequest>
    {
        private readonly IProductLoader loader;

        public GetRecentSalesByCustomerHandler(IProductLoader loader)
        {
            this.loader = loader;
        }

        protected override AbstractMessage Process(GetRecentSalesByCustomerRequest request)
        {
            // All lookup work happens in FindRecentSalesByCustomer.
            return new GetRecentSalesByCustomerResponse
            {
                RecentSales = loader.FindRecentSalesByCustomer(request.CustomerId)
            };
        }
    }
}
