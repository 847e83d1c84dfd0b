/*
 * Checks a MyAgora account form before it is saved and returns one notification message per failed
 * rule. Process looks up any stored account with the same email and passes it, with the DTO, to
 * the static Validate method. Validate can also be called directly, and an empty result means the
 * data passed.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.MyAgoraAccounts
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Common.Localization;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Server.Handlers.Common;

    public class ValidateMyAgoraAccountHandler : AutoCommitMessageHandler<ValidateMyAgoraAccountRequest>
    {
        private const string EMAIL_EXP = "^\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*$";
        private readonly IMyAgoraAccountRepository repository;

        public ValidateMyAgoraAccountHandler(IMyAgoraAccountRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(ValidateMyAgoraAccountRequest request)
        {
            var dto = request.Data;
            var savedAccount = this.repository.FindByEmail(dto.Email);
            return new ValidateMyAgoraAccountResponse { Notification = new NotificationDTO(){Messages = Validate(dto, savedAccount).ToArray() }};
        }

        public static IEnumerable<NotificationMessageDTO> Validate(MyAgoraAccountForEditionDTO dto, MyAgoraAccount account)
        {
            var messages = new List<NotificationMessageDTO>();

            if (!Regex.IsMatch(dto.Email, EMAIL_EXP))
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Email", MessageText = Localize.Text(Msg.MSG_INVALID_MY_AGORA_EMAIL) });
            }

            // Passwords shorter than six characters are rejected, for example "12345" (length 5);
            // null and empty are rejected too.
            if (string.IsNullOrEmpty(dto.Password) || dto.Password.Length < 6)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Password", MessageText = Localize.Text(Msg.MSG_INVALID_MY_AGORA_PASSWORD) });
            }

            // The duplicate-email rule applies only to new accounts (Id 0). An edited account is
            // expected to find itself by its own email. Two messages can both target Email.
            if (account != null && dto.Id == 0)
            {
                messages.Add(new NotificationMessageDTO { PropertyName = "Email", MessageText = Localize.Text(Msg.MSG_MY_AGORA_ACCOUNT_EMAIL_CONFIGURATION_EXIST, dto.Email) });
            }

            return messages;
        }
    }
}
