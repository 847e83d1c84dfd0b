/*
 * Sends a localized test message through a one-off SMTP account, and flattens an exception chain
 * into readable text for reporting mail failures.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Infrastructure.Mailing.Impl;

public class EmailTester : IEmailTester
{
    public void SendTestEmail(string emailAddress, string smtpHost, int smtpPort, string smtpUser,
                              string smtpPassword, bool smtpEnableSsl)
    {
        EmailAccount smtpAcc = new EmailAccount("TestAccount", emailAddress,
                                                smtpHost, smtpPort, smtpUser, smtpPassword, smtpEnableSsl);
        // The given address is both the sender and the recipient of the test mail.
        smtpAcc.Send(emailAddress, Localize.Text(Const.EMAIL_SUBJECT_FOR_TESTING),
                     Localize.Text(Const.EMAILING_BODY_FOR_TESTING));
    }

    public static string FormatEmailException(Exception ex)
    {
        List<string> messages = new List<string>();
        Exception? toProcess = ex;
        // Walks from the outer exception to the innermost, so an outer "Failure sending mail."
        // wrapping "Unable to connect" yields those two lines joined by CRLF.
        do
        {
            messages.Add(toProcess.Message);
            toProcess = toProcess.InnerException;
        }
        while (toProcess != null);

        return string.Join("\r\n", messages.ToArray());
    }
}
