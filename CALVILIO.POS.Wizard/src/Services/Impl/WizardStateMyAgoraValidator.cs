using CALVILIO.Common.Validation;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStateMyAgoraValidator : IWizardStateMyAgoraValidator
    {
        /// <summary>
        /// Nothing is checked while the account is off. Otherwise the e-mail and password follow
        /// the account rules, and the confirmation must repeat the password.
        /// </summary>
        public Notification Validate(WizardState entity)
        {
            var notification = new Notification();
            if (!entity.EnableMyAgoraModule)
            {
                return notification;
            }

            var user = new MyAgoraUser { Email = entity.MyAgoraUser, Password = entity.MyAgoraPassword };
            foreach (var message in new MyAgoraUserValidator().Validate(user).GetAllMessages())
            {
                notification.AddMessage(message.PropertyName == "Email" ? "MyAgoraUser" : "MyAgoraPassword", message.MessageText);
            }

            if (entity.MyAgoraPassword != entity.MyAgoraPasswordConfirmation)
            {
                notification.AddMessage("MyAgoraPasswordConfirmation", Localize.Text(Res.Msg.MSG_PASSWORDS_DO_NOT_MATCH));
            }

            return notification;
        }
    }
}
