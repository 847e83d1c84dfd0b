/*
 * Freezes the payments of a stored ticket at the date from the single uploaded Ticket row. The
 * ticket is loaded for modification by its GlobalId. The preconditions service then decides
 * whether the message applies; when it refuses, the method returns without freezing anything.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class TicketPaymentsFrozenProcessor : UploadMessageProcessor
	{
		private readonly ITicketRepository repository;
		private readonly IUploadMessagePreconditions preconditions;

		public TicketPaymentsFrozenProcessor(IDBTranslator dbTranslator, ITicketRepository repository, IUploadMessagePreconditions preconditions)
			: base(dbTranslator)
		{
			this.repository = repository;
			this.preconditions = preconditions;
		}

		public override bool CanProcess(string type)
		{
			return type == "Ticket_PaymentsFrozen";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			var table = data.Tables["Ticket"];
			Check.Ensure(table.GetRows().Count() == 1);
	
			Guid globalTicketId = table.Rows[0].GetGuid("GlobalId");
			// The date is read before the precondition check, so a missing column fails even for a
			// message that would be discarded.
			DateTime paymentsFrozenDate = table.Rows[0].GetDate("PaymentsFrozenDate");

			var ticket = repository.GetForModification(globalTicketId);

			// The localized discard message, the message type and the full dataset are passed
			// along with the ticket id; a false result ends processing silently.
			if (!preconditions.CanCreateDocumentFromTicket(ticket.Id, Localize.Text(Res.Msg.MSG_DISCARD_FROZEN_PAYMENT_MESSAGE), "Ticket_PaymentsFrozen", data)) {
				return;
			}

			ticket.FreezePayments(paymentsFrozenDate);
		}
	}
}
