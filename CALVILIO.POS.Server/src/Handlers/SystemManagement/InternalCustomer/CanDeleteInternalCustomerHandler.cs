/*
 * Tells the client whether an internal customer may be deleted: deletion is refused when any
 * internal order is linked to it, and in that case the response carries a localized reason.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalCustomer
{
    public class CanDeleteInternalCustomerHandler : AutoCommitMessageHandler<CanDeleteInternalCustomerRequest>
    {
        private readonly IInternalOrderDAO internalOrderDAO;

        public CanDeleteInternalCustomerHandler(IInternalOrderDAO internalOrderDAO)
        {
            this.internalOrderDAO = internalOrderDAO;
        }

        protected override AbstractMessage Process(CanDeleteInternalCustomerRequest request)
        {

            // Orders are looked up by the sender's user id together with the internal customer id;
            // UserId must hold a value because .Value is read, and ToArray runs the query once
            // before Any checks it.
            var internalOrdersForInternalCustomer = internalOrderDAO.GetByInternalCustomer(request.Sender.UserId.Value, request.Id).ToArray();
            if (internalOrdersForInternalCustomer.Any())
            {
                return new CanDeleteInternalCustomerResponse()
                {
                    CanBeDeleted = false,
                    Reason = Localize.Text(Res.Msg.MSG_INTERNAL_CUSTOMER_CANNOT_BE_DELETED_AS_IT_IS_LINKED_TO_INTERNAL_ORDERS)
                };
            }

            // With no linked orders the answer is yes, and Reason is an empty string rather than
            // null.
            return new CanDeleteInternalCustomerResponse()
            {
                CanBeDeleted = true,
                Reason = string.Empty
            };
         }
    }
}
