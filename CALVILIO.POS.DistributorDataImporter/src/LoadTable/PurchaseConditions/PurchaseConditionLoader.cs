/*
 * Connects the purchase-condition validators to TableLoader. The pattern is anchored at both ends,
 * so only the two listed names match in full, and each DataRow becomes a PurchaseConditionRow.
 */
using CALVILIO.POS.DistributorDataImporter.Model;

namespace CALVILIO.POS.DistributorDataImporter.LoadTable.PurchaseConditions
{
    public class PurchaseConditionLoader : TableLoader<PurchaseConditionRow>
    {
        public PurchaseConditionLoader()
            : base(new PurchaseConditionColumnsValidator(), new PurchaseConditionRowValidator())
        {
        }

        protected override string TableRegexPattern => "^(condiciones comerciales|purchase conditions)$";

        protected override PurchaseConditionRow CreateRow(DataRow row) => new(row);
    }
}
