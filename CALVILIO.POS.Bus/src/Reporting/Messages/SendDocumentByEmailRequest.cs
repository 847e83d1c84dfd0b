/*
 * Carries what is needed to email one document: recipient, subject, body, attachment file name,
 * the document content as Base64 text, and the EmailAccountId to send from. Strings start empty
 * and the account id starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SendDocumentByEmailRequest : AbstractMessage
    {
        public SendDocumentByEmailRequest()
        {
            this.To = string.Empty;
            this.Subject = string.Empty;
            this.Body = string.Empty;
            this.ReportFileName = string.Empty;
            this.Base64DocumentContent = string.Empty;
            this.EmailAccountId = 0;
        }

        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string ReportFileName { get; set; }
        /// <summary>
        /// Base64 turns each 3 bytes into 4 characters, so a 3,000-byte document becomes 4,000
        /// characters here.
        /// </summary>
        public string Base64DocumentContent { get; set; }
        public int EmailAccountId { get; set; }
    }
}
