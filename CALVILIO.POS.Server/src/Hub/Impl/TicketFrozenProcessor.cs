/*
 * Inserts a frozen ticket together with its child rows, in dependency order. The ticket is
 * inserted first so its new id can be stamped on the payments, lines and applied offers. Inserting
 * the lines returns a map from each uploaded line id to its new id. The addins and removed
 * ingredients are then pointed at the new line ids through that map, so they must be inserted
 * after the lines.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class TicketFrozenProcessor : UploadMessageProcessor
	{
		public TicketFrozenProcessor(IDBTranslator dbTranslator)
			: base(dbTranslator)
		{
		}

		public override bool CanProcess(string type)
		{
			return type == "Ticket_Frozen";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			int ticketId = InsertTicket(dbWriter, data);
			InsertTicketPayment(dbWriter, data, ticketId);
			Dictionary<int, int> lineIds = InsertTicketLine(dbWriter, data, ticketId);
			InsertTicketLineAddin(dbWriter, data, lineIds);
			InsertTicketLineRemovedIngredient(dbWriter, data, lineIds);
			InsertAppliedOffers(dbWriter, data, ticketId);
		}

		private void InsertAppliedOffers(IDBWriter dbWriter, DataSet data, int ticketId)
		{
			// Applied offers are optional in the upload; when the table is absent, nothing is
			// inserted.
			if (!data.Tables.Contains("AppliedTicketOffer"))
				return;

			DataTable table = data.Tables["AppliedTicketOffer"];
			table.GetRows().Each(x => x["TicketId"] = ticketId);
			var operations = new SqlOperations(table, false);
			foreach (DataRow row in table.GetRows()) {
				operations.Insert(dbWriter, row);
			}
		}

		private static int InsertTicket(IDBWriter dbWriter, DataSet dataSet)
		{
			DataTable table = dataSet.Tables["Ticket"];
			// LoyaltyInfoId is cleared before the ticket is stored, so an uploaded loyalty
			// reference is never written.
			table.Rows[0]["LoyaltyInfoId"] = System.DBNull.Value;

			return new SqlOperations(table, false).InsertAndGetId<int>(dbWriter, table.Rows[0]);
		}

		private void InsertTicketPayment(IDBWriter dbWriter, DataSet dataSet, int ticketId)
		{
			// TicketId must be set on every payment row before InsertPayments runs.
			dataSet.Tables["DocumentPayment"].GetRows().Each(x => x["TicketId"] = ticketId);
			InsertPayments(dbWriter, dataSet);
		}

		private Dictionary<int, int> InsertTicketLine(IDBWriter dbWriter, DataSet dataSet, int ticketId)
		{
			// Rows are processed in ascending TicketLineIndex order. A line that owns other lines
			// must come before its dependents in that order, because an owner id is looked up in
			// the map when the dependent line is inserted.
			DataTable table = CreateSortedTable(dataSet.Tables["TicketLine"], "TicketLineIndex asc");
			table.GetRows().Each(x => x["TicketId"] = ticketId);
			Dictionary<int, int> oldIdToNewId = new Dictionary<int, int>();
			SqlOperations operations = new SqlOperations(table, false);
			table.GetRows().ToList().ForEach(row => {
				int ticketLineId = row.GetInt("Id");
				int? ownerId = row.GetNullableInt("OwnerId");
				if (ownerId != null)
					row["OwnerId"] = oldIdToNewId[ownerId.Value];
				int newId = operations.InsertAndGetId<int>(dbWriter, row);
				// Two uploaded lines with the same Id make this Add throw.
				oldIdToNewId.Add(ticketLineId, newId);
			});
			return oldIdToNewId;
		}

		private void InsertTicketLineAddin(IDBWriter dbWriter, DataSet dataSet, Dictionary<int, int> lineIds)
		{
			DataTable table = dataSet.Tables["TicketLineAddin"];
			// Each addin must reference an uploaded line id that is present in the map; otherwise
			// the lookup throws.
			table.GetRows().Each(x => x["TicketLineId"] = lineIds[x.GetInt("TicketLineId")]);
			SqlOperations operations = new SqlOperations(table, true);
			table.GetRows().Each(row => operations.Insert(dbWriter, row));
		}

		private void InsertTicketLineRemovedIngredient(IDBWriter dbWriter, DataSet dataSet, Dictionary<int, int> lineIds)
		{
			DataTable table = dataSet.Tables["TicketLineRemovedIngredient"];
			table.GetRows().Each(x => x["TicketLineId"] = lineIds[x.GetInt("TicketLineId")]);
			SqlOperations operations = new SqlOperations(table, true);
			table.GetRows().Each(row => operations.Insert(dbWriter, row));
		}
	}
}
