/*
 * Loads one predefined note by Id and returns it mapped to an edit DTO so the client can open it
 * for editing. The mapping happens inside a transaction taken from UnitOfWork.Current, which is
 * committed before returning, and nothing is changed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PredefinedNotes
{
    public class EditPredefinedNoteHandler(
        IPredefinedNoteRepository repository,
        IMapper<Domain.Restaurant.PredefinedNote, PredefinedNoteForEditionDTO> mapper)
        : AbstractMessageHandler<EditPredefinedNoteRequest>
    {
        private readonly IPredefinedNoteRepository repository = repository;
        private readonly IMapper<Domain.Restaurant.PredefinedNote, PredefinedNoteForEditionDTO> mapper = mapper;

        public override AbstractMessage Handle(EditPredefinedNoteRequest message)
        {
            using IGenericTransaction tx = UnitOfWork.Current.BeginTransaction();

            var predefinedNote = repository.FindById(message.Id);

            // The mapping runs before Commit, so anything the mapper reads from the entity is
            // loaded while the transaction is still open.
            var response = new EditPredefinedNoteResponse { Data = mapper.Map(predefinedNote) };

            tx.Commit();

            return response;
        }
    }
}
