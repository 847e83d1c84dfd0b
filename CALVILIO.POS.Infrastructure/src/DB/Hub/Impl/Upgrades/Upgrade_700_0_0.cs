/*
 * Renames Ticket's MinTableCompanionAmount to MinRequiredAmount and multiplies each value by
 * TableCompanions, rounding to 3 decimals, but only when both columns exist.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_700_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.AddMinTicketRequiredAmount(data);
        }

        private void AddMinTicketRequiredAmount(DataSet data)
        {
            if (data.Tables.Contains("Ticket") &&
                data.ExistsColumn("Ticket", "MinTableCompanionAmount") &&
                data.ExistsColumn("Ticket", "TableCompanions"))
            {
                data.RenameColumn("Ticket", "MinTableCompanionAmount", "MinRequiredAmount");
                data.Tables["Ticket"].GetRows().Each(row =>
                {
                    var tableCompanions = row.GetNullableInt("TableCompanions");
                    // This reads the renamed column, so the rename above must come first, and a
                    // null TableCompanions only rounds the value: 2.5 with 4 companions becomes
                    // 10.000, and with none it stays 2.500.
                    row["MinRequiredAmount"] = CALVILIO.POS.Common.Ordering.Math.Round(tableCompanions.HasValue ? row.GetDecimal("MinRequiredAmount") * tableCompanions.Value : row.GetDecimal("MinRequiredAmount"), 3);
                });
            }
        }
    }
}
