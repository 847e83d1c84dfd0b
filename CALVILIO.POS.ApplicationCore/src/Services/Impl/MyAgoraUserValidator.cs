/*
 * Checks a MyAgoraUser's email and password, and returns one Notification that holds a localized
 * message, keyed by field name, for each check that fails.
 */
using System.Text.RegularExpressions;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Infrastructure.Configuration;

using LocalizationResources = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class MyAgoraUserValidator : IValidator<MyAgoraUser>
    {
        public Notification Validate(MyAgoraUser entity)
        {
            var notification = new Notification();

            if (!IsValidEmail(entity.Email))
            {
                notification.AddMessage("Email", Localize.Text(LocalizationResources.Msg.MSG_INVALID_MY_AGORA_EMAIL));
            }

            // A null or empty password fails, and so does one under six characters, so "abcde"
            // gets a message.
            if (string.IsNullOrEmpty(entity.Password) || entity.Password.Length < 6)
            {
                notification.AddMessage("Password", Localize.Text(LocalizationResources.Msg.MSG_INVALID_MY_AGORA_PASSWORD));
            }

            return notification;
        }

        private static bool IsValidEmail(string myAgoraUser)
        {
            return !string.IsNullOrEmpty(myAgoraUser)
                   && Regex.IsMatch(myAgoraUser, @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
        }
    }
}
