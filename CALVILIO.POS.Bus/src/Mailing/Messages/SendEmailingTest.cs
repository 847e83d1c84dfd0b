using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages;

/// <summary>
/// Carries an emailing, a recipient string and an account, and all three start non-null.
/// </summary>
[TypeScriptMessage]
public class SendEmailingTestRequest : AbstractMessage
{
    public SendEmailingTestRequest()
    {
        Emailing = new EmailingForEditionDTO();
        To = string.Empty;
        EmailAccount = new EmailAccountInListDTO();
    }

    /// <summary>
    /// Gets or sets the value of Emailing.
    /// </summary>
    public EmailingForEditionDTO Emailing { get; set; }

    /// <summary>
    /// Gets or sets the value of To.
    /// </summary>
    public string To { get; set; }

    /// <summary>
    /// Kept apart from Emailing.EmailAccount; the two start as distinct empty instances.
    /// </summary>
    public EmailAccountInListDTO EmailAccount { get; set; }
}

[TypeScriptMessage(IsBlocking = true)]
public class SendEmailingTestResponse : AbstractMessage
{
}
