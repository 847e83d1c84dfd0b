/*
 * Answers whether an internal supplier may be deleted. It asks the internal order store for orders
 * tied to that supplier for the sending user, and replies false with a localized reason when any
 * exist.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
    public class CanDeleteInternalSupplierHandler : AutoCommitMessageHandler<CanDeleteInternalSupplierRequest>
    {        
        private readonly IInternalOrderDAO internalOrderDAO;
        
        public CanDeleteInternalSupplierHandler(IInternalOrderDAO internalOrderDAO)
        {            
            this.internalOrderDAO = internalOrderDAO;
        }

        /// <summary>
        /// The sender must carry a user ID, since UserId.Value throws when it is null. ToArray
        /// loads every matching order before Any checks for one. When the delete is allowed, Reason
        /// is an empty string, not null.
        /// </summary>
        protected override AbstractMessage Process(CanDeleteInternalSupplierRequest request)
        {
            var internalOrders = this.internalOrderDAO.GetByInternalSupplier(request.Sender.UserId.Value, request.Id);

            if (internalOrders.ToArray().Any())
            {
                return new CanDeleteInternalSupplierResponse 
                {
                    CanBeDeleted = false,
                    Reason = Localize.Text(Res.Msg.MSG_INTERNAL_SUPPLIER_CANNOT_BE_DELETED_AS_IT_IS_LINKED_TO_INTERNAL_ORDERS)
                };
            }

            return new CanDeleteInternalSupplierResponse
            {
                CanBeDeleted = true,
                Reason = string.Empty
            };
        }
    }
}
