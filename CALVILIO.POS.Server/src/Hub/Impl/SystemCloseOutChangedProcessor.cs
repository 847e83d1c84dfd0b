/*
 * Replaces the stored system close-out for a workplace and number with the single uploaded row.
 * When that close-out is opened, it also advances the workplace's last close-out number, then
 * raises a change event.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl
{
	public class SystemCloseOutChangedProcessor : UploadMessageProcessor
	{
		private readonly ISystemCloseOutRepository repository;

		public SystemCloseOutChangedProcessor(IDBTranslator dbTranslator, ISystemCloseOutRepository repository)
			: base(dbTranslator)
		{
			this.repository = repository;
		}

		public override bool CanProcess(string type)
		{
			return type == "SystemCloseOut_Changed";
		}

		protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
		{
			DataTable table = data.Tables["SystemCloseOut"];
			// The upload must contain exactly one row; zero rows or two or more rows fail this
			// check.
			Check.Ensure(table.GetRows().Count() == 1, "Sólo puede llegar un SystemCloseOut");

			SqlOperations operations = new SqlOperations(table, false);

			int workplaceId = table.Rows[0].GetInt("WorkplaceId");
			int number = table.Rows[0].GetInt("Number");
			// Any existing row with the same WorkplaceId and Number is deleted first, so a re-sent
			// change replaces the stored row rather than adding a second one.
			dbWriter.ExecuteNonQuery("delete from SystemCloseOut where WorkplaceId = {0} and Number = {1}".F(workplaceId, number));

			int systemCloseOutId = operations.InsertAndGetId<int>(dbWriter, table.Rows[0]);

			var systemCloseOut = repository.FindById(systemCloseOutId);
			// The workplace's LastSystemCloseOutNumber is set only for an opened close-out; for
			// any other state it is left as it is.
			if (systemCloseOut.IsOpened)
			{
				systemCloseOut.Workplace.LastSystemCloseOutNumber = systemCloseOut.Number;
			}

			DomainEvents.Raise(new HubSystemCloseOutChangedEvent(systemCloseOut));
		}
	}
}
