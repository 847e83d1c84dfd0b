using System.Collections.Generic;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for validation of <see cref="Emailing"/> entities.
    /// </summary>
    public class ValidateEmailingHandler : AutoCommitMessageHandler<ValidateEmailingRequest>
    {
        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(ValidateEmailingRequest request)
        {
            List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

            
            // A subject made only of spaces counts as empty; a null Subject counts as empty too.
            if (request.Data.Subject == null || string.IsNullOrEmpty(request.Data.Subject.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                        {
                            PropertyName = "Subject",
                            MessageText = Localize.Text(Res.Msg.MSG_EMAIL_SUBJECT_CANNOT_BE_EMPTY)
                        });
            }

            // Id 0 means no account was chosen; a null EmailAccount would throw here.
            if (request.Data.EmailAccount.Id == 0)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "EmailAccount",
                    MessageText = Localize.Text(Res.Msg.MSG_EMAIL_ACCOUNT_REQUIRED)
                });
            }

            // An empty message array means the campaign is valid.
            return new ValidateEmailingResponse
            {
                Notification = new NotificationDTO { Messages = messages.ToArray() }
            };
        }
    }
}
