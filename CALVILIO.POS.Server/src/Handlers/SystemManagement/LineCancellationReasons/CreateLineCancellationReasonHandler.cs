/*
 * Answers a create request with the edit DTO of a fresh, unsaved line cancellation reason, so the
 * editor opens on the entity's default values; no repository is used, and the transaction only
 * wraps the mapping.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.LineCancellationReasons
{
    public class CreateLineCancellationReasonHandler : AbstractMessageHandler<CreateLineCancellationReasonRequest>
    {
        private readonly IMapper<LineCancellationReason, LineCancellationReasonForEditionDTO> mapper;

        public CreateLineCancellationReasonHandler(IMapper<LineCancellationReason, LineCancellationReasonForEditionDTO> mapper)
		{
			this.mapper = mapper;
		}

        public override AbstractMessage Handle(CreateLineCancellationReasonRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                // The DTO's Id is whatever the new entity's constructor sets.
                // SaveLineCancellationReasonHandler inserts a new record when the Id it gets back
                // is 0, and otherwise loads and updates.
                var dto = mapper.Map(new LineCancellationReason());

                t.Commit();

                return new CreateLineCancellationReasonResponse { Data = dto };
            }
        }
    }
}
