/*
 * Builds a copy of an existing predefined note for the client to edit. It loads the source by Id
 * inside an explicit transaction, maps it to an edit DTO, then alters the DTO so it no longer
 * points at the source. Nothing is written, and the copy exists only in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PredefinedNotes
{
    public class DuplicatePredefinedNoteHandler(
        IPredefinedNoteRepository repository,
        IMapper<Domain.Restaurant.PredefinedNote, PredefinedNoteForEditionDTO> mapper)
    : AbstractMessageHandler<DuplicatePredefinedNoteRequest>
    {
        private readonly IPredefinedNoteRepository repository = repository;
        private readonly IMapper<Domain.Restaurant.PredefinedNote, PredefinedNoteForEditionDTO> mapper = mapper;

        public override AbstractMessage Handle(DuplicatePredefinedNoteRequest message)
        {
            using IGenericTransaction tx = UnitOfWork.Current.BeginTransaction();
            var predefinedNote = repository.FindById(message.Id);

            PredefinedNoteForEditionDTO predefinedNoteDTO = mapper.Map(predefinedNote);
            // Resetting Id to 0 detaches the DTO from the note it was mapped from.
            predefinedNoteDTO.Id = 0;
            // MarkAsCopy is applied to both the note text and its Style.Text, so both strings get
            // the same copy treatment.
            predefinedNoteDTO.Text = predefinedNoteDTO.Text.MarkAsCopy();
            predefinedNoteDTO.Style.Text = predefinedNoteDTO.Style.Text.MarkAsCopy();

            tx.Commit();

            return new DuplicatePredefinedNoteResponse { Data = predefinedNoteDTO };
        }
    }
}
