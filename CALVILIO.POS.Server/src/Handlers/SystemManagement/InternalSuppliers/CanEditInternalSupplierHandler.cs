/*
 * Answers whether an internal supplier may be edited, using the same per-user internal order
 * lookup as the delete check, so a supplier linked to any internal order can be neither edited nor
 * deleted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.InternalSuppliers
{
    public class CanEditInternalSupplierHandler : AutoCommitMessageHandler<CanEditInternalSupplierRequest>
    {        
        private readonly IInternalOrderDAO internalOrderDAO;
        
        public CanEditInternalSupplierHandler(IInternalOrderDAO internalOrderDAO)
        {            
            this.internalOrderDAO = internalOrderDAO;
        }

        protected override AbstractMessage Process(CanEditInternalSupplierRequest request)
        {
            // UserId.Value throws if the sender has no user ID. The orders are fully loaded by
            // ToArray only to test for at least one; when none exist, the reply allows editing
            // with an empty-string Reason.
            var internalOrders = this.internalOrderDAO.GetByInternalSupplier(request.Sender.UserId.Value, request.Id);

            if (internalOrders.ToArray().Any())
            {
                return new CanEditInternalSupplierResponse 
                {
                    CanBeEdited = false,
                    Reason = Localize.Text(Res.Msg.MSG_INTERNAL_SUPPLIER_CANNOT_BE_EDITED_AS_IT_IS_LINKED_TO_INTERNAL_ORDERS)
                };
            }

            return new CanEditInternalSupplierResponse
            {
                CanBeEdited = true,
                Reason = string.Empty
            };
        }
    }
}
