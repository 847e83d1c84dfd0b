/*
 * Adds Type and DeliveryStatus columns to SalesOrder when present, defaulting existing rows to
 * SalesOrderType.Standard and DeliveryStatus.New; other data sets are unchanged.
 */
namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using global::System.Data;
using Extensions;

using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

public class Upgrade_540_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddStatusToSalesOrder(data);
    }

    private void AddStatusToSalesOrder(DataSet data)
    {
        if (data.Tables.Contains("SalesOrder"))
        {
            data.AddNotNullColumn("SalesOrder", "Type", SalesOrderType.Standard);
            data.AddNotNullColumn("SalesOrder", "DeliveryStatus", DeliveryStatus.New);
        }
    }
}
