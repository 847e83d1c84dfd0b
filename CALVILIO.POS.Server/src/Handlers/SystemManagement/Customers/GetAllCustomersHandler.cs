/*
 * Returns every customer as list DTOs taken directly from the DAO, with no entity loading or
 * mapping step in the handler.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Customers
{
    public class GetAllCustomersHandler : AutoCommitMessageHandler<GetAllCustomersRequest>
    {
        private readonly ICustomerDAO dao;
        public GetAllCustomersHandler(ICustomerDAO dao)
        {
            this.dao = dao;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetAllCustomersRequest request)
        {
            var response = new GetAllCustomersResponse();
            // ToArray copies the DAO's sequence into the response array, so the result is fully
            // read before Process returns.
            response.All =
                dao.FindAll().ToArray();
            return response;
        }
    }
}
