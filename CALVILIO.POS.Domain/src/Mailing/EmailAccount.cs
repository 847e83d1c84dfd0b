/*
 * Holds SMTP account settings and sends MimeKit messages through MailKit, either on the calling
 * thread or on the thread pool. Every sending path ends in Send(MimeMessage). That method replaces
 * the sender with Address, opens a new SMTP connection, authenticates with User and Password,
 * sends, and disconnects. The shared Null instance is a null object: its connection settings read
 * as empty, false or zero and ignore writes. Emailing falls back to it when no account is set.
 */
using System.Net;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using MimeKit;
using MailKit;
using MailKit.Net.Smtp;

namespace CALVILIO.POS.Domain.Mailing {
	public class EmailAccount : LogicalDeletionEntity<EmailAccount> {
		public static readonly EmailAccount Null = new NullEmailAccount();

		/// <summary>
		/// Every overridden setter discards its value. The base parameterless constructor also runs
		/// for this instance, and its assignments leave no trace except on Name, which is not
		/// overridden.
		/// </summary>
		private class NullEmailAccount : EmailAccount {
			public override string Address {
				get { return string.Empty; }
				set {}
			}

			public override bool EnableSsl {
				get { return false; }
				set { }
			}

			public override string Password {
				get { return string.Empty; }
				set { }
			}

			public override string User {
				get { return string.Empty; }
				set { }
			}

			public override int Port {
				get { return 0; }
				set { }
			}

			public override string Smtp {
				get { return string.Empty; }
				set { }
			}
		}

		/// <summary>
		/// Starts with empty, unvalidated settings, unlike the other constructor.
		/// </summary>
		public EmailAccount() {
			Name = string.Empty;
			Address = string.Empty;
			Smtp = string.Empty;
			Port = 0;
			User = string.Empty;
			Password = string.Empty;
			EnableSsl = false;
		}

		/// <summary>
		/// Name, address, server and user must be non-empty. The password may be empty but not
		/// null, and the port is not checked.
		/// </summary>
		public EmailAccount(string name, string address, string smtp, int port, string user, string password, bool enableSsl) {
			Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser vacía");
			Check.Require(!string.IsNullOrEmpty(address), "La dirección no puede ser vacía");
			Check.Require(!string.IsNullOrEmpty(smtp), "El servidor smtp no puede ser vacío");
			Check.Require(!string.IsNullOrEmpty(user), "El usuario no puede ser vacío");
			Check.Require(password != null, "El password no puede ser null");
			
			Name = name;
			Address = address;
			Smtp = smtp;
			Port = port;
			User = user;
			Password = password;
			EnableSsl = enableSsl;
		}

		#region properties
		public virtual string Name { get; set; }
		public virtual string Address { get; set; }
		public virtual string Smtp { get; set; }
		public virtual int Port { get; set; }
		public virtual string User { get; set; }
		public virtual string Password { get; set; }
		public virtual bool EnableSsl { get; set; }
		#endregion

		#region declarations
		private static MimeMessage CreateMessage(string to, string subject, string body) {
			// Gives a single plain-text body. Recipients are added through the AddAddresses
			// extension.
			var message = new MimeMessage { Subject = subject, Body=new TextPart() { Text=body } };
			message.To.AddAddresses(to);
			return message;
		}

		public virtual void Send(string to, string subject, string body) {
			Check.Require(!string.IsNullOrEmpty(to), "El destinatario no puede ser nulo o vacío.");

			var message = CreateMessage(to, subject, body);
			Send(message);
		}

		public virtual void Send(string to, string subject, string body, string attachmentFileName, byte[] attachmentFileContent) {
			Check.Require(!string.IsNullOrEmpty(to), "El destinatario no puede ser nulo o vacío.");
			Check.Require(!string.IsNullOrEmpty(attachmentFileName), "El nombre del fichero adjunto no puede ser nulo o vacío");
			Check.Require(attachmentFileContent != null, "El contenido del fichero adjunto no puede ser nulo");

			var message = CreateMessage(to, subject, body);
			// Replaces the plain TextPart set by CreateMessage with a body built from the same
			// text plus the attachment.
			var builder = new BodyBuilder {TextBody = body};
			builder.Attachments.Add(attachmentFileName, attachmentFileContent);
			message.Body = builder.ToMessageBody();
			Send(message);
		}

		public virtual void Send(MimeMessage message) {
			// Clearing From first means the account Address replaces any sender already on the
			// message. This matters when Emailing reuses one message for many recipients.
			message.From.Clear();
			message.From.AddAddresses(Address);

			using (var mailClient = new SmtpClient()) {
				// When EnableSsl is true, MailKit picks SSL or STARTTLS from the port and the
				// server's capabilities. When it is false, the connection is unencrypted.
				mailClient.Connect(Smtp, Port, EnableSsl ? MailKit.Security.SecureSocketOptions.Auto : MailKit.Security.SecureSocketOptions.None);
				// Authentication is attempted on every send, so the server must accept these
				// credentials.
				mailClient.Authenticate(new NetworkCredential(User, Password));
				mailClient.Send(message);
				// Passing true sends QUIT before closing the connection.
				mailClient.Disconnect(true);
			}
		}


		/// <summary>
		/// Returns at once. After the attempt, success or failure, the worker disposes the message,
		/// so the caller must not use it afterwards. An exception from Send reaches onException on
		/// the pool thread.
		/// </summary>
		public virtual void StartBackroundSending(MimeMessage message, System.Action<System.Exception> onException) {
			System.Threading.ThreadPool.QueueUserWorkItem(delegate {
				using (message) {
					try {
						Send(message);
					}
					catch (System.Exception ex) {
						onException.Invoke(ex);
					}
				}
			});
		}

		/// <summary>
		/// The argument checks of Send run inside the queued work. The caller therefore gets no
		/// immediate error, and any exception raised there goes to onException.
		/// </summary>
		public virtual void StartBackroundSending(string to, string subject, string body, string attachmentFileName, byte[] attachmentFileContent, System.Action<System.Exception> onException) {
			System.Threading.ThreadPool.QueueUserWorkItem(delegate {
				try {
					Send(to, subject, body, attachmentFileName, attachmentFileContent);
				}
				catch (System.Exception ex) {
					onException.Invoke(ex);
				}
			});
		}
		#endregion

		#region overrides
		public override string ToString() {
			return $"Email Account: {Name}/{Address}";
		}
		#endregion
	}
}
