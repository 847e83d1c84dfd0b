/*
 * Updates TableCompanions and MinRequiredAmount on an already stored ticket, matched by GlobalId.
 * It runs a parameterized SQL update through the current unit-of-work session instead of the db
 * writer, and inserts nothing.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class TicketChangeTableCompanionProcessor : UploadMessageProcessor
	{
		public TicketChangeTableCompanionProcessor(IDBTranslator dbTranslator)
			: base(dbTranslator)
		{
		}

		public override bool CanProcess(string type)
		{
			return type == "TableCompanion_Changed";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			var table = data.Tables["Ticket"];
			Check.Ensure(table.GetRows().Count() == 1);
			var ticketRow = table.GetRows().First();

			UnitOfWork.CurrentSession.CreateSQLQuery("update Ticket set TableCompanions = :tableCompanions, MinRequiredAmount = :minRequiredAmount where GlobalId = :globalId")
				.SetParameter("tableCompanions", ticketRow.GetNullableInt("TableCompanions"))
				.SetParameter("minRequiredAmount", ticketRow.GetDecimal("MinRequiredAmount"))
				.SetParameter("globalId", ticketRow.GetGuid("GlobalId"))
				.ExecuteUpdate();
		}
	}
}
