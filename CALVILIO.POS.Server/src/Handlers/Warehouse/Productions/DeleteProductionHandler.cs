/*
 * Deletes a production. It loads the production by id, has the document service check the sender
 * against it, and removes it through the repository. It then marks the entity as deleted and
 * registers an audit event naming the production.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class DeleteProductionHandler : AutoCommitMessageHandler<DeleteProductionRequest>
    {
        private readonly IProductionRepository repository;
        private readonly IWarehouseDocumentService service;
        private readonly IAuditEventDAO auditory;

        public DeleteProductionHandler(IProductionRepository repository, IWarehouseDocumentService service, IAuditEventDAO auditory)
        {
            this.repository = repository;
            this.service = service;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteProductionRequest request)
        {
            var production = repository.FindById(request.Id);

            // The check runs before Delete, so any exception it raises stops the handler before
            // anything is removed.
            service.AsserUserCanHandleProduction(request.Sender.UserId.Value, production.Id);

            repository.Delete(production);
            // Deleted() is called on the in-memory entity after the repository delete. The audit
            // text below is then built from that same object.
            production.Deleted();

            // The audit event is tied to the request and uses the localized production-deleted
            // message, filled with the production's audit string.
            auditory.Register(Audit
                .Event(AuditEventType.Production_Delete, request)
                .Text(POS.Common.Localization.Res.Msg.MSG_PRODUCTION_DELETED, Audit.String(production))
            );

            return new DeleteProductionResponse();
        }
    }
}
