/*
 * Validates an email account form and returns every problem found rather than stopping at the
 * first. Each check adds a notification tied to a property name, and the response carries them all
 * as one array. Name is checked both for emptiness and for case-insensitive uniqueness against all
 * stored accounts. Address, SMTP server, user and password must not be blank, and the port must
 * lie within the TCP port range.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.Mailing
{
    /// <summary>
    /// Handler for validation of <see cref="EmailAccount"/> entities.
    /// </summary>
    public class ValidateEmailAccountHandler : AutoCommitMessageHandler<ValidateEmailAccountRequest>
    {
        #region Construction & Destruction
        /// <summary>
        /// Base constructor for Save EmailAccount handlers.
        /// </summary>
        /// <param name="repository">Email account repository.</param>
        public ValidateEmailAccountHandler(IEmailAccountRepository repository) 
        {
            this.repository = repository;
        }
        #endregion

        /// <summary>
        /// Proccess the request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The response.</returns>
        protected override AbstractMessage Process(ValidateEmailAccountRequest request)
        {
            // Messages accumulate in check order, so several fields can be reported at once.
            List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();
            
            var dto = request.Data;
            // All accounts are loaded here for the name uniqueness check.
            var accounts = this.repository.FindAll();
            
            // A name made only of spaces counts as empty, because it is trimmed before the test.
            if (string.IsNullOrEmpty(dto.Name.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                        {
                            PropertyName = "Name",
                            MessageText = Localize.Text(Res.Msg.MSG_NAME_CANNOT_BE_EMPTY)
                        });
            }

            // The form value is trimmed and both sides are lowered, so " Main " clashes with a
            // stored "main"; the stored name is not trimmed. The Id comparison skips the account
            // being edited, so keeping its own name passes.
            if (accounts.Any(n => n.Name.ToLower() == dto.Name.Trim().ToLower() && n.Id != dto.Id))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_NAME_MUST_BE_UNIQUE)
                });
            }

            // Address, Smtp, User and Password use the same trim-then-empty test as Name.
            if (string.IsNullOrEmpty(dto.Address.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                        {
                            PropertyName = "Address",
                            MessageText = Localize.Text(Res.Msg.MSG_EMAIL_CANNOT_BE_EMPTY)
                        });
            }

            if (string.IsNullOrEmpty(dto.Smtp.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Smtp",
                    MessageText = Localize.Text(Res.Msg.MSG_SMTP_SERVER_CANNOT_BE_EMPTY)
                });
            }

            if (string.IsNullOrEmpty(dto.User.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "User",
                    MessageText = Localize.Text(Res.Msg.MSG_SMTP_USER_CANNOT_BE_EMPTY)
                });
            }

            if (string.IsNullOrEmpty(dto.Password.Trim()))
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Password",
                    MessageText = Localize.Text(Res.Msg.MSG_SMTP_PASSWORD_CANNOT_BE_EMPTY)
                });
            }

            // The bounds are inclusive: 1 and 65535 pass, while 0 and 65536 fail.
            if (dto.Port < 1 || dto.Port > 65535)
            {
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Port",
                    MessageText =Localize.Text(Res.Msg.MSG_IP_PORT_MUST_BE_IN_RANGE)
                });
            }

            // When no check fails, Messages is an empty array rather than null.
            return new ValidateEmailAccountResponse
            {
                Notification = new NotificationDTO { Messages = messages.ToArray() }
            };
        }
        #region Attribute
        private readonly IEmailAccountRepository repository = null;
        #endregion
    }
}
