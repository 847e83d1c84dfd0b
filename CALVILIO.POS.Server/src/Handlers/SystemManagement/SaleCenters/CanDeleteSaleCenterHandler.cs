/*
 * Answers whether a sale center may be deleted, without deleting anything. The only blocker
 * checked is an internal supplier whose location points at the requested sale center id. A blocked
 * answer carries a localized reason, and an allowed one carries an empty reason.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Common.Localization;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class CanDeleteSaleCenterHandler : AutoCommitMessageHandler<CanDeleteSaleCenterRequest>
    {
        readonly IInternalSupplierRepository internalSupplierRepository;

        public CanDeleteSaleCenterHandler(IInternalSupplierRepository internalSupplierRepository)
        {
            this.internalSupplierRepository = internalSupplierRepository;
        }

        protected override AbstractMessage Process(CanDeleteSaleCenterRequest request)
        {
            // Any stops at the first internal supplier whose location belongs to this sale center,
            // so one match is enough to block deletion.
            var hasInternalSuppliers = internalSupplierRepository.FindAll().Any(
                x => x.Location.SaleCenterId == request.Id);

            if (hasInternalSuppliers)
                return new CanDeleteSaleCenterResponse
                           {
                               CanBeDeleted = false,
                               Reason = Localize.Text(Res.Msg.MSG_SALE_CENTER_IS_USED_IN_INTERNAL_SUPPLIER_CANNOT_BE_DELETED),
                           };
            

            return new CanDeleteSaleCenterResponse
                       {
                           CanBeDeleted = true,
                           Reason = string.Empty,
                       };
        }
    }
}
