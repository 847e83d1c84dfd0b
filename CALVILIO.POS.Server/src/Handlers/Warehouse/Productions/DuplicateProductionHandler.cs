/*
 * Produces an unsaved copy of an existing production. After the user check, the stored production
 * is mapped to its editing DTO. The DTO's id is then reset to 0 and its document number replaced
 * with a copy text derived from the original number. Nothing is persisted here; the client
 * receives only the DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    public class DuplicateProductionHandler : AutoCommitMessageHandler<DuplicateProductionRequest>
    {
        private readonly IProductionRepository productionRepository;
        private readonly IWarehouseDocumentService service;
        private readonly IProductionForEditionMapper mapper;

        public DuplicateProductionHandler(IProductionRepository productionRepository, 
            IWarehouseDocumentService service,
            IProductionForEditionMapper mapper)
        {
            this.productionRepository = productionRepository;
            this.service = service;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateProductionRequest request)
        {
            var production = productionRepository.FindById(request.Id);

            service.AsserUserCanHandleProduction(request.Sender.UserId.Value, production.Id);

            var dto = mapper.Map(production, request.Sender.UserId.Value);

            // Setting the id to 0 stops the returned DTO from carrying the source production's id.
            dto.Id = 0;
            // The copy text is derived from the entity's DocumentNumber, not from the value the
            // mapper put into the DTO.
            dto.DocumentNumber = production.DocumentNumber.GetCopyOfText();

            return new DuplicateProductionResponse()
            {
                Data = dto,
            };
        }
    }
}
