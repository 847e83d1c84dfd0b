/*
 * Deletes the lot with the requested id and records an audit event that describes it. The lot is
 * loaded first so the same object can be passed to the repository for deletion and then described
 * in the audit text.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Lots
{
    public class DeleteLotHandler : AutoCommitMessageHandler<DeleteLotRequest>
    {
        private readonly ILotRepository repository;
        private readonly IAuditEventDAO audit;

        public DeleteLotHandler(ILotRepository repository, IAuditEventDAO audit)
        {
            this.repository = repository;
            this.audit = audit;
        }

        protected override AbstractMessage Process(DeleteLotRequest request)
        {
            var lot = repository.FindById(request.Id);
            repository.Delete(lot);
            // The audit text is built from the lot object loaded above. It is not reloaded after
            // Delete.
            audit.Register(Services.Audit.Event(AuditEventType.Lot_Delete, request).Text(Res.Msg.MSG_LOT_DELETED, Services.Audit.String(lot)));
            return new DeleteLotResponse();
        }
    }
}
