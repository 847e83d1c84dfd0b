using CALVILIO.POS.Bus.Common.Messages;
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
    }
}
