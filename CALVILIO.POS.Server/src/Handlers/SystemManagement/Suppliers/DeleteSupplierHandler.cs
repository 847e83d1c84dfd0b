/*
 * Handles a delete-supplier request by loading the supplier with the request's Id, deleting each
 * regular-supplier record that points to it, deleting the supplier itself, and registering an
 * audit event that describes it. All of this runs inside Process. The handler returns an empty
 * response.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Suppliers
{
    /// <summary>
    /// Holds the repositories and audit DAO used when deleting a supplier; commit is handled by the
    /// AutoCommit base class.
    /// </summary>
    public class DeleteSupplierHandler : AutoCommitMessageHandler<DeleteSupplierRequest>
    {
        private readonly ISupplierRepository supplierRepository;
        private readonly IAuditEventDAO auditory;
        private readonly IRegularSupplierRepository regularSupplierRepository;

        public DeleteSupplierHandler(ISupplierRepository supplierRepository,
            IAuditEventDAO auditory,
            IRegularSupplierRepository regularSupplierRepository)
        {
            this.supplierRepository = supplierRepository;
            this.auditory = auditory;
            this.regularSupplierRepository = regularSupplierRepository;
        }

        protected override AbstractMessage Process(DeleteSupplierRequest request)
        {
            // The supplier is loaded once and reused. Its Id drives the link lookup below, and its
            // string form goes into the audit text after it has been deleted.
            var supplier = supplierRepository.FindById(request.Id);
            // Products no longer list the deleted supplier as their regular one.
            regularSupplierRepository.FindBySupplierId(supplier.Id).Each(regularSupplierRepository.Delete);
            // Links are removed first, so no regular-supplier record still refers to the supplier
            // when it is deleted.
            supplierRepository.Delete(supplier);

            // Audit.String works on the object already in memory, so the text can still describe
            // the supplier even though it was deleted on the line above.
            auditory.Register(Audit.Event(AuditEventType.Supplier_Delete, request)
                .Text(Msg.MSG_SUPPLIER_DELETED, Audit.String(supplier)));

            // The response carries no data. Reaching this line without an exception is what
            // signals success.
            return new DeleteSupplierResponse();
        }
    }
}
