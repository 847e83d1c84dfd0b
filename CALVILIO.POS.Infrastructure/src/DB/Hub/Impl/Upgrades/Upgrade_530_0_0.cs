/*
 * Adds a nullable StartedAt to DisplayPreparationItem, a nullable ProcessedDate to SalesOrder,
 * DeliveryNote and Invoice, and a ValidForAllPosGroups flag to Customer. Each step checks for its
 * table, so only the tables that exist are changed.
 */
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades;

using System;
using global::System.Data;

using CALVILIO.Common.Extensions;

public class Upgrade_530_0_0 : IUpgrade
{
    public void ApplyTo(string messageType, DataSet data)
    {
        AddStartedAtToDisplayPreparationItem(data);
        AddProcessedDateToSaleDocuments(data);
        AddCustomerPosGroups(data);
    }

    private void AddProcessedDateToSaleDocuments(DataSet data)
    {
        // The three sale document tables are handled independently, so any subset of them may be
        // present.
        new[] { "SalesOrder", "DeliveryNote", "Invoice" }.Each(
            table =>
                {
                    if (data.Tables.Contains(table))
                    {
                        data.AddNullColumn<DateTime>(table, "ProcessedDate");
                    }
                });
    }

    private void AddCustomerPosGroups(DataSet data)
    {
        if (data.Tables.Contains("Customer"))
        {
            // Existing customer rows get true rather than false.
            data.AddNotNullColumn("Customer", "ValidForAllPosGroups", true);
        }
    }

    private void AddStartedAtToDisplayPreparationItem(DataSet data)
    {
        if (data.Tables.Contains("DisplayPreparationItem"))
        {
            data.AddNullColumn<DateTime>("DisplayPreparationItem", "StartedAt");
        }
    }
}
