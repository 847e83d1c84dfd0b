/*
 * Sends a test email through the given SMTP host, port, credentials and SSL setting.
 */
namespace CALVILIO.POS.Infrastructure.Mailing
{
    public interface IEmailTester
    {
        void SendTestEmail(string emailAddress, string smtpHost, int smtpPort, string smtpUser, string smtpPassword, bool smtpEnableSsl);
    }
}
