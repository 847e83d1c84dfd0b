/*
 * Checks a predefined note's edition DTO before it is saved and collects each problem as a
 * NotificationMessageDTO keyed by property name, "Priority" or "Text". Priority and text are
 * checked independently, so both can be reported together. The text yields at most one message,
 * because uniqueness is only checked when the text is not empty. Uniqueness compares the trimmed,
 * lower-cased text against every stored note and skips the one with the same Id, so editing a note
 * does not clash with itself. The handler runs inside its own transaction and changes no data.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PredefinedNotes
{
    /// <summary>
    /// Returns every rule the note breaks as notification messages instead of throwing; an empty
    /// array means the note is valid.
    /// </summary>
    public class ValidatePredefinedNoteHandler : AbstractMessageHandler<ValidatePredefinedNoteRequest>
    {
        private readonly IPredefinedNoteRepository predefinedNoteRepository;

        public ValidatePredefinedNoteHandler(IPredefinedNoteRepository predefinedNoteRepository)
        {
            this.predefinedNoteRepository = predefinedNoteRepository;
        }

        public override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(ValidatePredefinedNoteRequest message)
        {
            using(IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var dto = message.Data;

                var notificationMessages = new List<NotificationMessageDTO>();

                // Loads all notes to check the name is unique in memory.
                var predefinedNotes = predefinedNoteRepository.FindAll();

                // Zero is accepted; only negative priorities are rejected.
                if (dto.Priority < 0)
                {
                    // PropertyName names the DTO field so the editor can attach the message to
                    // that field.
                    notificationMessages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Priority",
                        MessageText = Localize.Text(Msg.MSG_PREDEFINED_NOTE_PRIORITY_SHOULD_BE_POSITIVE)
                    });
                }

                // A text of only spaces counts as empty.
                if (string.IsNullOrEmpty(dto.Text.DefaultValue.Trim()))
                {
                    notificationMessages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Text",
                        MessageText = Localize.Text(Msg.MSG_PREDEFINED_NOTE_NAME_SHOULD_NOT_BE_EMPTY)
                    });

                } else if (predefinedNotes.Any(n => n.Text.ToLower() == dto.Text.DefaultValue.Trim().ToLower()
                                                    && n.Id != dto.Id))
                {
                    // Example: a stored "Extra cheese" with Id 4 and a DTO text " extra CHEESE "
                    // with Id 0 match and are refused. The same DTO with Id 4 is the note being
                    // edited and passes. Stored text is lower-cased but not trimmed.
                    notificationMessages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Text",
                        MessageText = Localize.Text(Msg.MSG_PREDEFINED_NOTE_NAME_SHOULD_BE_UNIQUE)
                    });
                }

                // Messages is always an array, and it is empty when no rule failed.
                var response = new ValidatePredefinedNoteResponse
                {
                    Notification = new NotificationDTO
                    {
                        Messages = notificationMessages.ToArray()
                    }
                };

                tx.Commit();

                return response;
            }
        }
    }
}
