/*
 * Loads an existing line cancellation reason and returns an edit DTO prefilled from it, as the
 * starting point for a copy; nothing is saved here. Resetting the Id to 0 makes
 * SaveLineCancellationReasonHandler insert a new record when the copy is saved, instead of
 * overwriting the source.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;


namespace CALVILIO.POS.Server.Handlers.SystemManagement.LineCancellationReasons
{
    public class DuplicateLineCancellationReasonHandler : AbstractMessageHandler<DuplicateLineCancellationReasonRequest>
    {
        private readonly ILineCancellationReasonRepository repository;
        private readonly IMapper<LineCancellationReason, LineCancellationReasonForEditionDTO> mapper;

        public DuplicateLineCancellationReasonHandler(ILineCancellationReasonRepository repository, IMapper<LineCancellationReason, LineCancellationReasonForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicateLineCancellationReasonRequest message)
        {
            using (var t = UnitOfWork.Current.BeginTransaction())
            {
                var reason = repository.FindById(message.Id);

                var dto = mapper.Map(reason);
                // Id 0 is the value GetLineCancellationReason in the Save handler treats as
                // "create new" rather than "load and update".
                dto.Id = 0;

                // Apart from the Id, only the text is changed; every other mapped field, such as
                // priority and the loss flag, is copied from the source unchanged.
                dto.Text = dto.Text.MarkAsCopy();

                t.Commit();

                return new DuplicateLineCancellationReasonResponse { Data = dto };
            }
        }
    }
}
