/*
 * Answers a create request for a preparation order with a blank form. A new PreparationOrder is
 * mapped to an edit DTO and returned without being saved.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PreparationOrders
{
    /// <summary>
    /// Derives from AutoCommitMessageHandler and overrides Process, so it opens no transaction
    /// itself.
    /// </summary>
    public class CreatePreparationOrderHandler(IMapper<PreparationOrder, PreparationOrderForEditionDTO> mapper) : AutoCommitMessageHandler<CreatePreparationOrderRequest>
    {
        private readonly IMapper<PreparationOrder, PreparationOrderForEditionDTO> mapper = mapper;

        protected override AbstractMessage Process(CreatePreparationOrderRequest request)
        {
            PreparationOrderForEditionDTO preparationTypeDTO = mapper.Map(new PreparationOrder());
            return new CreatePreparationOrderResponse { Data = preparationTypeDTO };
        }
    }
}
