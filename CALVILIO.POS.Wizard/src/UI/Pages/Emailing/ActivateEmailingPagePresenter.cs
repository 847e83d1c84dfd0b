/*
 * Sends a test email with the wizard state's SMTP settings and reports the result in a message
 * box. Both success and failure show the same warning caption and differ only in their text and
 * icon.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Infrastructure.Mailing;
using CALVILIO.POS.Infrastructure.Mailing.Impl;
using System;
using CALVILIO.POS.Wizard.ViewModel;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Wizard.UI.Pages.Emailing
{
    public class ActivateEmailingPagePresenter : WizardPagePresenter, IActivateEmailingPagePresenter
    {
        private readonly IEmailTester tester;

        public ActivateEmailingPagePresenter(IActivateEmailingPage page, IMessageBoxProvider messageBox, IEmailTester tester)
            : base(page, messageBox)
        {
            this.tester = tester;
        }

        /// <summary>
        /// Never throws to the caller: any exception from the tester is caught and shown as an
        /// error message, formatted by EmailTester.FormatEmailException.
        /// </summary>
        public void SendTest(WizardState wizardState)
        {
            try
            {
                this.tester.SendTestEmail(wizardState.EmailAddress, wizardState.SmtpHost, wizardState.SmtpPort, wizardState.SmtpUser, wizardState.SmtpPassword, wizardState.SmtpEnableSsl);
                // The state's email address is passed into the localized success text.
                this.MessageBox.Show
                    (Localize.Text(Res.Msg.MSG_EMAILING_TEST_CHECK_YOUR_INCOMING_MESSAGE, wizardState.EmailAddress),
                    Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
            }
            catch(Exception e)
            {
                this.MessageBox.Show
                    (Localize.Text(Res.Msg.MSG_EMAILING_TEST_ERROR_CHECK_YOUR_CONFIGURATION, EmailTester.FormatEmailException(e)),
                    Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
            }
        }
    }
}
