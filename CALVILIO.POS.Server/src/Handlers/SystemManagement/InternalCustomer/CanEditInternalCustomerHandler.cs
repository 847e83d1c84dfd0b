/*
 * Tells the client whether an internal customer may be edited, using the same rule as the delete
 * check: any linked internal order blocks editing and yields a localized reason.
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
    public class CanEditInternalCustomerHandler : AutoCommitMessageHandler<CanEditInternalCustomerRequest>
    {
        private readonly IInternalOrderDAO internalOrderDAO;

        public CanEditInternalCustomerHandler(IInternalOrderDAO internalOrderDAO)
        {
            this.internalOrderDAO = internalOrderDAO;
        }

        protected override AbstractMessage Process(CanEditInternalCustomerRequest request)
        {

            // The lookup is keyed on the sender's user id and the internal customer id, and
            // ToArray runs the query once before Any is checked.
            var internalOrdersForInternalCustomer = internalOrderDAO.GetByInternalCustomer(request.Sender.UserId.Value, request.Id).ToArray();
            if (internalOrdersForInternalCustomer.Any())
            {
                return new CanEditInternalCustomerResponse()
                {
                    CanBeEdited = false,
                    Reason = Localize.Text(Res.Msg.MSG_INTERNAL_CUSTOMER_CANNOT_BE_EDITED_AS_IT_IS_LINKED_TO_INTERNAL_ORDERS)
                };
            }

            // No linked orders means editing is allowed, reported with an empty Reason rather than
            // null.
            return new CanEditInternalCustomerResponse()
            {
                CanBeEdited = true,
                Reason = string.Empty
            };
         }
    }
}
