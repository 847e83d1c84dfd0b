/*
 * Prepares an unsaved copy of a preparation order. The source is loaded by Id, mapped to an edit
 * DTO, and adjusted so that sending it to the save handler creates a new record.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders
{
    public class DuplicatePreparationOrderHandler(IPreparationOrderRepository repository, IMapper<PreparationOrder, PreparationOrderForEditionDTO> mapper) : AutoCommitMessageHandler<DuplicatePreparationOrderRequest>
    {
        private readonly IPreparationOrderRepository repository = repository;
        private readonly IMapper<PreparationOrder, PreparationOrderForEditionDTO> mapper = mapper;

        protected override AbstractMessage Process(DuplicatePreparationOrderRequest request)
        {
            PreparationOrder preparationOrder = repository.FindById(request.Id);

            PreparationOrderForEditionDTO preparationOrderDTO = mapper.Map(preparationOrder);
            // Id 0 is the value SavePreparationOrderHandler treats as new, so saving this DTO adds
            // an order instead of overwriting the source.
            preparationOrderDTO.Id = 0;
            
            // MarkAsCopy alters the name, which ValidatePreparationOrderHandler requires to be
            // unique among orders regardless of case.
            preparationOrderDTO.Name = preparationOrderDTO.Name.MarkAsCopy();

            return new DuplicatePreparationOrderResponse { Data = preparationOrderDTO };
        }
    }
}
