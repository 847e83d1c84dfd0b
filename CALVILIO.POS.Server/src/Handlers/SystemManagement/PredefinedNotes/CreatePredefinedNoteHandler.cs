/*
 * Answers a create request with a blank predefined-note form. A new PredefinedNote is built in
 * memory, passed through the injected mapper into an edit DTO, and returned. The mapping runs
 * inside a transaction taken from UnitOfWork.Current, and this handler stores nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PredefinedNotes
{
    public class CreatePredefinedNoteHandler(IMapper<PredefinedNote, PredefinedNoteForEditionDTO> mapper)
    : AbstractMessageHandler<CreatePredefinedNoteRequest>
    {
        private readonly IMapper<PredefinedNote, PredefinedNoteForEditionDTO> mapper = mapper;

        public override AbstractMessage Handle(CreatePredefinedNoteRequest message)
        {
            using IGenericTransaction tx = UnitOfWork.Current.BeginTransaction();

            // The entity is never saved here, so the DTO only carries the defaults that a freshly
            // constructed PredefinedNote has.
            PredefinedNoteForEditionDTO predefinedNoteDTO = mapper.Map(new PredefinedNote());

            tx.Commit();

            return new CreatePredefinedNoteResponse { Data = predefinedNoteDTO };
        }

    }
}
