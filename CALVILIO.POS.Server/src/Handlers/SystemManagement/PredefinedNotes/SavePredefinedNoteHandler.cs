/*
 * Creates or updates a predefined note inside one explicit transaction. It builds the entity from
 * the DTO and saves it. It then synchronizes the style and the translatable text under keys
 * derived from the note's Id, registers an audit event, and commits. The keys use
 * predefinedNote.Id, so they are built only after Save. Commit is the last step, so a failure in
 * any earlier step leaves the transaction uncommitted.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PredefinedNotes
{
    public class SavePredefinedNoteHandler : AbstractMessageHandler<SavePredefinedNoteRequest>
    {
        private readonly IPredefinedNoteRepository repository;
        private readonly IAuditEventDAO auditory;
        private readonly ICatalogueService service;
        private readonly IStyleService styleService;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public SavePredefinedNoteHandler(IPredefinedNoteRepository repository, IAuditEventDAO auditory, 
            ICatalogueService service, IStyleService styleService, ITranslatableStringDAO translatableStringDAO)
        {
            this.repository = repository;
            this.service = service;
            this.styleService = styleService;
            this.translatableStringDAO = translatableStringDAO;
            this.auditory = auditory;
        }

        public override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(SavePredefinedNoteRequest message)
        {
            // This handler opens its own transaction around all the writes. That way the note, its
            // style, its text and its audit entry are committed together.
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var predefinedNote = GetPredefinedNote(message.Data);
                repository.Save(predefinedNote);

                // The style is synchronized under a key made from the note Id, using both the
                // incoming DTO style and the entity's current style.
                styleService.Synchronize(DBTranslationKeys.PredefinedNoteStyleText(predefinedNote.Id), message.Data.Style, predefinedNote.Style);

                // The callback writes the resolved text back to the entity. This can replace the
                // trimmed default text set in GetPredefinedNote.
                translatableStringDAO.Save(DBTranslationKeys.PredefinedNoteText(predefinedNote.Id),
                                            message.Data.Text, x => predefinedNote.Text = x);

                auditory.Register(Audit
                                    .Event(CALVILIO.POS.Bus.Security.DTOs.AuditEventType.PredefinedNote_Save, message)
                                    .Text(Msg.MSG_PREDEFINED_NOTE_SAVED, Audit.String(predefinedNote))
                                    .Details(Audit.Details(predefinedNote)));

                tx.Commit();
            }

            return new SavePredefinedNoteResponse();
        }

        private PredefinedNote GetPredefinedNote(Bus.SystemManagement.DTOs.PredefinedNoteForEditionDTO dto)
        {
            // An Id of 0 means a new note. Any other Id loads the existing note, whose fields are
            // then overwritten.
            var predefinedNote = dto.Id == 0 ? new PredefinedNote() : repository.FindById(dto.Id);

            // Only the default value of the translatable text is stored on the entity, and it is
            // trimmed: " No salt " becomes "No salt".
            predefinedNote.Text = dto.Text.DefaultValue.Trim();
            predefinedNote.ValidForAllGroups = dto.ValidForAllGroups;
            predefinedNote.Priority = dto.Priority;
            
            // The groups are cleared on every save. A note switched to ValidForAllGroups therefore
            // loses its old group list, and an edited list replaces the previous one instead of
            // adding to it.
            predefinedNote.ClearGroups();

            if (!predefinedNote.ValidForAllGroups)
            {
                // Each DTO entry is resolved through the catalogue service by both Id and Type,
                // because the Id alone does not select the product group.
                predefinedNote.AddGroups(dto.ValidProductGroups
                                            .Select(x => service.GetProductGroup(x.Id, x.Type)).ToArray());
            }

            // The visibility flags are copied after the groups are set. Their order does not
            // change the result.
            predefinedNote.ShowInPos = dto.ShowInPos;
            predefinedNote.ShowInDigitalMenu = dto.ShowInDigitalMenu;

            return predefinedNote;
        }

    }
}
