/*
 * Returns every internal order the DAO yields for the requesting user, copied into an array on the
 * response; the only filter passed is the sender's user id.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.InternalPurchases
{
    /// <summary>
    /// Handler para obtener todos los pedidos internos
    /// </summary>
    public class GetAllInternalOrdersHandler : AutoCommitMessageHandler<GetAllInternalOrdersRequest>
    {
        private readonly IInternalOrderDAO internalOrderDAO;


        public GetAllInternalOrdersHandler(IInternalOrderDAO internalOrderDAO)
        {
            this.internalOrderDAO = internalOrderDAO;
        }

        /// <summary>
        /// Devuelve todos los pedidos internos
        /// </summary>
        protected override AbstractMessage Process(GetAllInternalOrdersRequest request)
        {
            // The sender's UserId must hold a value, and ToArray enumerates the whole DAO result
            // at once, so all matching orders are in memory together.
            return new GetAllInternalOrdersResponse
            {
                All = internalOrderDAO.GetAll(request.Sender.UserId.Value).ToArray()
            };
        }
    }
}
