/*
 * Finds internal orders matching free text for the requesting user: the sender's user id and the
 * text go to the injected DAO, and its results are copied into an array for the response.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.InternalPurchases
{
    /// <summary>
    /// Handler para encontrar los pedidos internos por texto libre
    /// </summary>
    public class FindInternalOrderByTextHandler : AutoCommitMessageHandler<FindInternalOrderByTextRequest>
    {
        private readonly IInternalOrderDAO internalOrderDAO;


        public FindInternalOrderByTextHandler(IInternalOrderDAO internalOrderDAO)
        {
            this.internalOrderDAO = internalOrderDAO;
        }

        /// <summary>
        /// devuelve los pedidos internos por texto libre
        /// </summary>
        protected override AbstractMessage Process(FindInternalOrderByTextRequest request)
        {
            // The DAO's sequence is fully enumerated here by ToArray, so the response carries a
            // fixed array; the sender's UserId must hold a value.
            return new FindInternalOrderByTextResponse
            {
                InternalPurchases = internalOrderDAO.FindByText(request.Sender.UserId.Value, request.Text).ToArray()
            };
        }
    }
}
