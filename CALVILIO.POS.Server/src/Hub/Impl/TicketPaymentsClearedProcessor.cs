/*
 * Clears the stored payments of one or more uploaded tickets, identified by their global ids. All
 * DocumentPayment rows of those tickets are fetched, and for each row its ticket's payments are
 * deleted, along with the linked card transaction if there is one. A payment registered event is
 * then raised once for each uploaded id.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class TicketPaymentsClearedProcessor : UploadMessageProcessor
	{
		private readonly ITicketRepository repository;

		public TicketPaymentsClearedProcessor(IDBTranslator dbTranslator, ITicketRepository repository)
			: base(dbTranslator)
		{
			this.repository = repository;
		}

		public override bool CanProcess(string type)
		{
			return type == "Ticket_PaymentsCleared";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			Guid[] tickedIds = data.Tables["PaymentsCleared"].GetRows().Select(x => x.GetGuid("GlobalId")).ToArray();

			// One SQL parameter is built per id, named by position. For example, two ids give @id0
			// and @id1, joined as "@id0,@id1" for the IN list.
			SqlParameter[] parameters = tickedIds.Select((id, index) => new SqlParameter("@id" + index, SqlDbType.UniqueIdentifier) { Value = id }).ToArray();
			string strParameters = string.Join(",", parameters.Select(x => x.ParameterName).ToArray());

			// The subquery maps global ticket ids to local Ticket.Id values, so only payments of
			// the listed tickets are fetched.
			DataTable table = dbWriter.GetDataTable("select * from DocumentPayment where TicketId in (select Id from Ticket where GlobalId in (" + strParameters + "))", "DocumentPayment", parameters);
			table.Rows.Cast<DataRow>().Each(paymentRow => {
				dbWriter.ExecuteNonQuery("delete from DocumentPayment where TicketId = {0}".F(paymentRow.GetInt("TicketId")));
				int? cardTransactionId = paymentRow.GetNullableInt("CardTransactionId");
				// A card transaction is deleted only when the payment row references one.
				if (cardTransactionId.HasValue) {
					dbWriter.ExecuteNonQuery("delete from CardTransaction where Id = {0}".F(cardTransactionId.Value));
				}
			});

			// Events are raised after all the deletes, one per uploaded id, whether or not that
			// ticket had any payments.
			tickedIds.Each(globaId => DomainEvents.Raise(new HubTicketPaymentRegisteredEvent(repository.GetForReadOnly(globaId))));
		}
	}
}
