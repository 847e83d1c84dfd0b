/*
 * Stores the single cancellation row of an uploaded ticket cancellation, after passing its table
 * to RewriteTicketId.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class TicketCancelledProcessor : UploadMessageProcessor
	{
		public TicketCancelledProcessor(IDBTranslator dbTranslator)
			: base(dbTranslator)
		{
		}

		public override bool CanProcess(string type)
		{
			return type == "Ticket_Cancelled";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			DataTable table = data.Tables["Cancellation"];
			Check.Ensure(table.GetRows().Count() == 1);
			RewriteTicketId(dbWriter, table);
			// This runs after RewriteTicketId, so ItemId receives the TicketId value as it stands
			// after that call.
			table.Rows[0]["ItemId"] = table.Rows[0].GetInt("TicketId");
			SqlOperations operations = new SqlOperations(table, false);
			operations.Insert(dbWriter, table.Rows[0]);
		}
	}
}
