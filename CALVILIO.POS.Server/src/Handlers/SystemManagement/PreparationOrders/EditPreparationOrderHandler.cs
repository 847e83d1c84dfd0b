/*
 * Loads a preparation order by Id and returns it mapped to an edit DTO for the edit form, changing
 * nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders
{
    public class EditPreparationOrderHandler(
        IPreparationOrderRepository repository,
        IMapper<PreparationOrder, PreparationOrderForEditionDTO> mapper)
        : AutoCommitMessageHandler<EditPreparationOrderRequest>
    {
        private readonly IPreparationOrderRepository repository = repository;
        private readonly IMapper<PreparationOrder, PreparationOrderForEditionDTO> mapper = mapper;

        protected override AbstractMessage Process(EditPreparationOrderRequest request)
        {
            // When a DTO with a nonzero Id is passed to SavePreparationOrderHandler, that handler
            // reloads and updates the matching order instead of creating one.
            PreparationOrder preparationOrder = repository.FindById(request.Id);
            return new EditPreparationOrderResponse { Data = mapper.Map(preparationOrder) };
        }
    }
}
