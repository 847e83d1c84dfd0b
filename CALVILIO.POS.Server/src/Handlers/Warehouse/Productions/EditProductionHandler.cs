/*
 * Loads a production for editing. It fetches the production by id, has the document service check
 * the sender against it, and returns it mapped to the editing DTO for that user. The entity itself
 * is not changed here.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class EditProductionHandler : AutoCommitMessageHandler<EditProductionRequest>
    {
        private readonly IProductionRepository repository;
        private readonly IProductionForEditionMapper mapper;
        private readonly IWarehouseDocumentService service;

        public EditProductionHandler(IProductionRepository repository, IProductionForEditionMapper mapper, IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
        }

        protected override AbstractMessage Process(EditProductionRequest request)
        {
            var production = repository.FindById(request.Id);

            // The check uses the Id of the loaded entity rather than request.Id, so the lookup
            // must succeed before the check can run.
            service.AsserUserCanHandleProduction(request.Sender.UserId.Value, production.Id);

            // This is the same mapper and user argument used by the create and duplicate handlers,
            // so all three return the same DTO type.
            var dto = mapper.Map(production, request.Sender.UserId.Value);

            return new EditProductionResponse()
            {
                Data = dto,
            };
        }
    }
}
