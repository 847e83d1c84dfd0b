/*
 * Validates the SMTP settings only when the emailing module is enabled, and otherwise returns an
 * empty notification. Each failing field adds a localized message keyed by its WizardState
 * property name, so several problems are reported at once.
 */
using System;
using CALVILIO.Common.Validation;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardStateEmailingValidator : IWizardStateEmailingValidator
    {
        #region IValidator<WizardState> Members

        public Notification Validate(WizardState entity)
        {
            var notification = new Notification();

            // With emailing disabled, none of the fields below are checked, even if they are
            // blank.
            if (entity.EnableEmailingModule)
            {
                if (string.IsNullOrEmpty(entity.EmailAddress))
                {
                    notification.AddMessage("EmailAddress",
                                            Localize.Text(Res.Msg.MSG_EMAIL_CANNOT_BE_EMPTY));
                }

                if (string.IsNullOrEmpty(entity.SmtpHost))
                {
                    notification.AddMessage("SmtpHost",
                                            Localize.Text(Res.Msg.MSG_SMTP_SERVER_CANNOT_BE_EMPTY));
                }

                if (string.IsNullOrEmpty(entity.SmtpUser))
                {
                    notification.AddMessage("SmtpUser",
                                            Localize.Text(Res.Msg.MSG_SMTP_USER_CANNOT_BE_EMPTY));
                }

                if (string.IsNullOrEmpty(entity.SmtpPassword))
                {
                    notification.AddMessage("SmtpPassword",
                                            Localize.Text(Res.Msg.MSG_SMTP_PASSWORD_CANNOT_BE_EMPTY));
                }

                // Valid TCP ports run from 1 to 65535, so 0 or 70000 are rejected while 25 and 587
                // pass.
                if (entity.SmtpPort < 1 ||
                    entity.SmtpPort > UInt16.MaxValue)
                {
                    notification.AddMessage("SmtpPort",
                                            Localize.Text(Res.Msg.MSG_IP_PORT_MUST_BE_IN_RANGE));
                }
            }

            return notification;
        }

        #endregion
    }
}
