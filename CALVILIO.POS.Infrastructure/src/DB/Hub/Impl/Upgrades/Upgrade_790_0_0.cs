/*
 * Reshapes data for the kitchen display flow. It drops HasAnyPreparation from Ticket and renames
 * StockChangeLine's QuantityInSaleUnit to Quantity. It also gives TicketLine preparation
 * timestamps, printed and uploaded flags and an IsValidForKds flag. Existing ticket lines with a
 * nonzero Status move to Status 1, and their timestamps are filled in from CreationDate.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Data;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Upgrades
{
    public class Upgrade_790_0_0 : IUpgrade
    {
        public void ApplyTo(string messageType, DataSet data)
        {
            this.ReconciliateKitchenDisplaysTables(data);
        }

        private void ReconciliateKitchenDisplaysTables(DataSet data)
        {
            this.RemoveHasAnyPreparationFormTicketTable(data);
            this.AddPreparationStatusColumnsToTicketLineTable(data);
            this.RenameStockChangeLineQuantity(data);
        }

        private void RenameStockChangeLineQuantity(DataSet data)
        {
            if (data.Tables.Contains("StockChangeLine"))
            {
                data.RenameColumn("StockChangeLine", "QuantityInSaleUnit", "Quantity");
            }
        }

        private void RemoveHasAnyPreparationFormTicketTable(DataSet data)
        {
            if (data.Tables.Contains("Ticket") && data.Tables["Ticket"].Columns.Contains("HasAnyPreparation"))
            {
                data.RemoveColumn("Ticket", "HasAnyPreparation");
            }
        }

        private void AddPreparationStatusColumnsToTicketLineTable(DataSet data)
        {
            if (!data.Tables.Contains("TicketLine"))
            {
                return;
            }

            data.AddNullColumn<global::System.DateTime>("TicketLine", "OrderedAt");
            data.AddNullColumn<global::System.DateTime>("TicketLine", "CookingStartedAt");
            data.AddNullColumn<global::System.DateTime>("TicketLine", "CookingFinishedAt");
            data.AddNullColumn<global::System.DateTime>("TicketLine", "RequestedAt");
            data.AddNullColumn<global::System.DateTime>("TicketLine", "CancelledAt");
            data.AddNullColumn<global::System.DateTime>("TicketLine", "ServedAt");
            data.AddNullColumn<global::System.DateTime>("TicketLine", "PreparationUpdatedAt");
            data.AddNullColumn<bool>("TicketLine", "PreparationHasBeenPrinted");
            data.AddNullColumn<bool>("TicketLine", "PreparationHasBeenUploaded");
            // Unlike the columns above, IsValidForKds is not nullable and starts as false.
            data.AddNotNullColumn<bool>("TicketLine", "IsValidForKds", false);

            data.Tables["TicketLine"].GetRows().Each(row =>
            {
                // The old Status is saved before the row is rewritten, because the check for 2
                // below must see the original value after Status has been set to 1.
                var oldStatus = row.GetInt("Status");

                if (oldStatus == 0)
                {
                    // Lines with Status 0 keep that status and leave every new timestamp null.
                    return;
                }

                // Example: a cancelled line with old Status 2 ends with Status 1 and with
                // OrderedAt, RequestedAt, CancelledAt and PreparationUpdatedAt all equal to its
                // CreationDate. A line with Status 1 that is not cancelled gets only OrderedAt and
                // PreparationUpdatedAt.
                row["OrderedAt"] = row.GetDate("CreationDate");
                row["Status"] = 1;

                if (oldStatus == 2)
                {
                    row["RequestedAt"] = row.GetDate("CreationDate");
                }

                if (row.GetBool("IsCancelled"))
                {
                    row["CancelledAt"] = row.GetDate("CreationDate");
                }

                row["PreparationUpdatedAt"] = row.GetDate("CreationDate");
            });
        }
    }
}
