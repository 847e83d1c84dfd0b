/*
 * Sends mail through SMTP using server settings that are loaded again for each message.
 */
using System.Net;
using System.Net.Mail;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Mailing.Impl {
	public class EmailSender : IEmailSender
	{
		private readonly IObjectPersister<ServerSettings> settingsStore;

		public EmailSender(IObjectPersister<ServerSettings> settingsStore)
		{
			this.settingsStore = settingsStore;
		}

		public void Send(MailMessage message)
		{
			var settings = settingsStore.Load();
			// This replaces any sender the caller set; the address always comes from the stored
			// settings.
			message.From = new MailAddress(settings.EmailAddress);

			// The using declaration disposes the client when Send returns or throws.
			using var client = new SmtpClient(settings.SmtpHost, settings.SmtpPort)
            {
                Credentials = new NetworkCredential(settings.SmtpUser, settings.SmtpPassword),
                EnableSsl = settings.SmtpEnableSsl
            };

			client.Send(message);
		}
	}
}
