namespace CALVILIO.POS.Domain.Services
{
    using System.Net.Mail;

    /// <summary>
    /// Defines a way to send e-mails.
    /// </summary>
    public interface IEmailSender
    {
        /// <summary>
        /// Sends the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        void Send(MailMessage message);
    }
}
