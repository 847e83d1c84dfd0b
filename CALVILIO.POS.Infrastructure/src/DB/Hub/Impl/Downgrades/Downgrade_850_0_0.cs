/*
 * Removes a delivery note table, a kitchen display column and the web sales order series link,
 * along with the series it points to, from a DataSet, in the order ApplyTo lists.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_850_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveDeliveryNoteRelatedSalesOrders(data);

            RemoveAcceptServedPreparationFromKitchenDisplay(data);

            RemoveWebSalesOrderSerieFromWorkplace(data);
        }

        private void RemoveWebSalesOrderSerieFromWorkplace(DataSet data)
        {
            // Both tables must exist; otherwise neither the Serie rows nor the
            // WebSalesOrderSerieId column are touched.
            if (data.Tables.Contains("Workplace") && data.Tables.Contains("Serie"))
            {
                // Reads the referenced ids before the column is dropped below; e.g. workplaces
                // holding 3, null and 7 give {3, 7}, and Serie rows with Id 3 or 7 are deleted.
                int?[] seriesIds = data.Tables["Workplace"].Rows.Cast<DataRow>().Select(x => x.GetNullableInt("WebSalesOrderSerieId")).Where(id => id.HasValue).ToArray();

                data.Tables["Serie"].Rows.Cast<DataRow>()
                    .Where(x => seriesIds.Contains(x.GetInt("Id")))
                    .ToArray().Each(x => data.Tables["Serie"].Rows.Remove(x));

                data.RemoveColumn("Workplace", "WebSalesOrderSerieId");
            }
        }

        private void RemoveDeliveryNoteRelatedSalesOrders(DataSet data)
        {
            if (data.Tables.Contains("DeliveryNoteRelatedSalesOrders"))
            {
                data.RemoveTable("DeliveryNoteRelatedSalesOrders");
            }
        }

        private void RemoveAcceptServedPreparationFromKitchenDisplay(DataSet data)
        {
            if (data.Tables.Contains("KitchenDisplay"))
            {
                data.RemoveColumn("KitchenDisplay", "AcceptServedPreparationTimeInMinutes");
            }
        }
    }
}
