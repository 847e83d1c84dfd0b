/*
 * Replaces a workplace's delivery person balances with the uploaded set. All existing rows for
 * that workplace are deleted, then every uploaded row is inserted.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Linq;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DeliveryPersonBalanceChangedProcessor : UploadMessageProcessor
    {
        public DeliveryPersonBalanceChangedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
        {
        }

        public override bool CanProcess(string type)
        {
            return type == "DeliveryPersonBalance_Changed";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, System.Data.DataSet data)
        {
            var table = data.Tables["DeliveryPersonBalance"];

            var workplaceIds = table.GetRows().Select(x => x.GetInt("WorkplaceId")).Distinct();
            // Single after Distinct requires all rows to share one WorkplaceId. An empty table, or
            // rows from two workplaces, throws before anything is deleted.
            var workplaceIdThatShouldBeInTable = workplaceIds.Single();

            // Deleting first makes the upload a full replacement rather than a merge.
            dbWriter.ExecuteNonQuery("delete from DeliveryPersonBalance where WorkplaceId = {0}".F(workplaceIdThatShouldBeInTable));

            var operations = new SqlOperations(table, true);

            table.GetRows().Each(row => {
                operations.Insert(dbWriter, row);
            });
        }
    }
}
