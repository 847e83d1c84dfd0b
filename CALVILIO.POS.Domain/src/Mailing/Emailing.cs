/*
 * Runs a bulk email campaign to customers through one EmailAccount. Start moves the campaign from
 * Unscheduled to Sending and queues one pending delivery per customer. Each SendBatch call then
 * sends up to batchSize pending deliveries and records each result. Once nothing is pending, the
 * campaign gets an EndDate and becomes Completed. BeginCancellation marks a Sending campaign as
 * Cancelling, and the next SendBatch cancels whatever is still pending, which completes it.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Mailing;
using CALVILIO.POS.Domain.Restaurant;
using MimeKit;

namespace CALVILIO.POS.Domain.Mailing {
	public class Emailing : Entity<Emailing> {
		#region constructors
		internal Emailing(IList<EmailDelivery> emails, EmailAccount emailAccount) {
			this.emails = emails;
			HeaderImage = new byte[0];
			FooterImage = new byte[0];
			EmailAccount = emailAccount;
		}

		public Emailing() : this(new List<EmailDelivery>(), EmailAccount.Null) {
		}
		#endregion

		#region properties
		public EmailAccount EmailAccount {
			// The Null account is kept as a null field, and the getter maps it back, so
			// EmailAccount never returns null.
			get { return emailAccount ?? EmailAccount.Null; }
			set { emailAccount = Equals(value, EmailAccount.Null) ? null : value; }
		}
		public byte[] HeaderImage { get; set; }
		public byte[] FooterImage { get; set; }
		public string Content { get; set; }
		public string Subject { get; set; }
		public EmailingState State { get; internal set; }
		public System.DateTime? StartDate { get; internal set; }
		public System.DateTime? EndDate { get; internal set; }
		public int PendingCount { get { return emails.Count(x => x.Result == EmailDeliveryResult.Pending); } }
		public IEnumerable<EmailDelivery> Emails{ get { return emails.AsEnumerable(); } }
		#endregion

		#region declarations
		public void SendTest(string address) {
			// Exceptions from the send propagate to the caller, and no delivery is recorded.
			using (var message = BuildMessage()) {
				message.To.AddAddresses(address);
				EmailAccount.Send(message);
			}
		}

		public void Start(params Customer[] customers) {
			Check.Require(State == EmailingState.Unscheduled, "El estado es distinto de no programado");

			StartDate = SystemTime.NowTruncToSeconds();
			State = EmailingState.Sending;

			// Each customer gets its own delivery, even when two share an email address.
			customers.Select(x => new EmailDelivery(x.Id, x.FiscalName, x.Email)).Each(emails.Add);
		}

		public void SendBatch(int batchSize) {
			Check.Require(State.IsIn(EmailingState.Sending, EmailingState.Cancelling), "No se puede enviar un paquete si no se ha iniciado el estado de enviar");
			Check.Require(batchSize > 0, "El tamaño de paquete debe ser mayor que 0");

			// After every pending delivery is cancelled, the batch below sends nothing and
			// PendingCount is 0, so this call completes the campaign.
			if (State.Equals(EmailingState.Cancelling)) {
				EndCancellation();
			}

			using (var message = BuildMessage()) {
				// One message is built per batch and reused, with Send rewriting To for each
				// recipient. With 250 pending and batchSize 100, the third call sends 50 and
				// completes the campaign.
				Emails.Where(x=>x.Result == EmailDeliveryResult.Pending).Take(batchSize).Each(x => Send(x, message));
				
				if (PendingCount > 0)
					return;

				EndDate = SystemTime.NowTruncToSeconds();
				State = EmailingState.Completed;
			}
		}

		/// <summary>
		/// The catch records the failure, so one bad address does not stop the rest of the batch.
		/// </summary>
		void Send(EmailDelivery emailDelivery, MimeMessage message) {
			try {
				message.To.Clear();
				message.To.AddAddresses(emailDelivery.CustomerEmail);
				EmailAccount.Send(message);
				emailDelivery.SendOk();
			} catch (System.Exception ex) {
				emailDelivery.SendFailure(ex);
			}
		}

		private MimeMessage BuildMessage() {
			return new MailMessageBuilder()
				.SetSubject(Subject)
				.SetHeader(HeaderImage)
				.SetContent(Content)
				.SetFooter(FooterImage)
				.Build();
		}

		private void EndCancellation() {
			Emails.Where(x => x.Result == EmailDeliveryResult.Pending).Each(x => x.Cancel());
		}

		public void BeginCancellation() {
			// Cancelling a completed campaign does nothing. An Unscheduled or already Cancelling
			// campaign fails the check.
			Check.Require(State.IsIn(EmailingState.Sending, EmailingState.Completed), "No se puede cancelar un envío que no se ha iniciado");
			
			if (State.Equals(EmailingState.Completed))
				return;

			State = EmailingState.Cancelling;
		}
		#endregion

		#region overrides
		public override string ToString() {
			return string.Format("Emailing/{0}: {1}", Id, Subject);
		}
		#endregion

		#region fields
		private readonly IList<EmailDelivery> emails;
		private EmailAccount emailAccount;
		#endregion
	}
}
