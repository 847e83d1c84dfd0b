/*
 * Inserts uploaded payments that all belong to one ticket and raises a payment registered event
 * for that ticket.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class TicketPaymentsRegisteredProcessor : UploadMessageProcessor
	{
		private readonly ITicketRepository repository;

		public TicketPaymentsRegisteredProcessor(IDBTranslator dbTranslator, ITicketRepository repository)
			: base(dbTranslator)
		{
			this.repository = repository;
		}

		public override bool CanProcess(string type)
		{
			return type == "Ticket_PaymentsRegistered";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			DataTable table = data.Tables["DocumentPayment"];
			// Grouping by GlobalId must give exactly one group. An empty table gives zero groups,
			// and payments from two tickets give two, so both fail this check.
			Check.Ensure(table.GetRows().GroupBy(x => x["GlobalId"]).Count() == 1, "No pueden existir pagos de distintos tickets");

			// Arreglar el TicketId
			RewriteTicketId(dbWriter, table);

			InsertPayments(dbWriter, data);

			// The ticket is loaded using the TicketId on the first row after RewriteTicketId has
			// run on the table.
			DomainEvents.Raise(new HubTicketPaymentRegisteredEvent(repository.GetForReadOnly(table.Rows[0].GetInt("TicketId"))));
		}
	}
}
