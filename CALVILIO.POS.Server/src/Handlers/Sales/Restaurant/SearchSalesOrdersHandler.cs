/*
 * Searches pending sales orders by free text and order type, filtered according to whether the
 * requesting user is a trainee. The orders found by the DAO are returned as an array.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class SearchSalesOrdersHandler : AutoCommitMessageHandler<SearchPendingSalesOrdersRequest>
    {
        private readonly ISalesOrderDAO dao;
        private readonly IUserRepository userRepository;

        public SearchSalesOrdersHandler(ISalesOrderDAO dao, IUserRepository userRepository)
        {
            this.dao = dao;
            this.userRepository = userRepository;
        }

        protected override AbstractMessage Process(SearchPendingSalesOrdersRequest request)
        {
            // The user is loaded only to read IsTrainee, which is passed to the search so trainee
            // and regular users get results chosen by that flag.
            var user = userRepository.FindById(request.Sender.UserId.Value);
            return new SearchPendingSalesOrdersResponse
            {
                Orders = dao.GetPendingSalesOrdersByText(request.SearchText, user.IsTrainee, request.Types).ToArray()
            };
        }
    }
}
