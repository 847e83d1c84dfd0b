/*
 * Checks a label's edition DTO before it is saved and returns a notification listing field errors,
 * which is empty when the label is valid. The name must not be blank after trimming. It also must
 * not match, ignoring case, the name of any other stored label. Every label is loaded once and
 * compared in memory.
 */
using System.Collections.Generic;
using System.Linq;

using CALVILIO.POS.Domain.Printing;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;

using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Labels
{
    public class ValidateLabelHandler : AbstractMessageHandler<ValidateLabelRequest>
    {
        private readonly ILabelRepository repository;

        public ValidateLabelHandler(ILabelRepository repository)
        {
            this.repository = repository;
        }

        public override AbstractMessage Handle(ValidateLabelRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                LabelForEditionDTO dto = message.Data;

                List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

                var allTemplates = repository.FindAll();

                // A name made only of spaces counts as empty. In that case the uniqueness check is
                // skipped, so Name gets at most one message.
                if (string.IsNullOrEmpty(dto.Name.Trim()))
                {
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Name",
                        MessageText = Localize.Text(Res.Msg.MSG_NAME_CANNOT_BE_EMPTY)
                    });
                }
                else
                {
                    // The DTO name is lower-cased and trimmed, while the stored name is only
                    // lower-cased. Excluding the label's own id lets an edit keep its name: DTO
                    // {Id 5, "Shelf "} clashes with stored {Id 7, "shelf"} but not with {Id 5,
                    // "shelf"}.
                    if (allTemplates.Any(template => template.Name.ToLower() == dto.Name.ToLower().Trim() && !(dto.Id == template.Id)))
                        messages.Add(new NotificationMessageDTO
                        {
                            PropertyName = "Name",
                            MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_BE_UNIQUE)
                        });
                }

                // Nothing has been written; the commit only closes the transaction that wrapped
                // the reads.
                ValidateLabelResponse response = new ValidateLabelResponse();
                response.Notification = new NotificationDTO { Messages = messages.ToArray() };

                transaction.Commit();
                return response;
            }
        }
    }
}
