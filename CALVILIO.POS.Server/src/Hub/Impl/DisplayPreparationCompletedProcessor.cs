/*
 * Applies kitchen display completion data to ticket lines. The uploaded DisplayPreparationItem
 * rows name their lines by global id, and those lines are loaded in one query. Their timing,
 * status and preparation columns are rewritten from the items, and each line is written back with
 * an update. The display preparation tables are then removed from the uploaded DataSet.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using Microsoft.Data.SqlClient;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Server.Hub.Impl
{
    public class DisplayPreparationCompletedProcessor : UploadMessageProcessor
    {
        public DisplayPreparationCompletedProcessor(IDBTranslator dbTranslator) : base(dbTranslator)
        {
        }

        public override bool CanProcess(string type)
        {
            return type == "DisplayPreparation_Completed";
        }

        protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
        {
            var displayItems = data.Tables["DisplayPreparationItem"].GetRows().ToArray();

            // Each id becomes its own UniqueIdentifier parameter named by position. Three items
            // give @id0, @id1 and @id2, so the query reads "in (@id0, @id1, @id2)". A malformed id
            // string throws while being parsed.
            var parameters = displayItems
                .Select(x => new Guid(x.GetString("TicketLineGlobalId")))
                .ToArray()
                .Select((id, index) => new SqlParameter("@id" + index, SqlDbType.UniqueIdentifier) { Value = id })
                .ToArray();

            var linesTable = dbWriter.GetDataTable("select * from TicketLine where GlobalId in (" + string.Join(", ", parameters.Select(x => x.ParameterName)) + ")", "TicketLine", parameters);

            displayItems.Each(item => {
                // Single throws unless exactly one loaded line matches the item's id.
                var row = linesTable.GetRows().Single(x => x.GetString("GlobalId") == item.GetString("TicketLineGlobalId"));

                row["RequestedAt"] = item["RequestedAt"];
                row["OrderedAt"] = item["CreatedAt"];
                row["CookingStartedAt"] = item["StartedAt"];
                // For a cancelled line the finish and serve times stay empty. The completion time,
                // or the line's CreationDate when there is none, becomes the cancellation time.
                row["CookingFinishedAt"] = row.GetBool("IsCancelled") ? DBNull.Value : item["CompletedAt"];
                row["CancelledAt"] = row.GetBool("IsCancelled") ? Coalesce(item["CompletedAt"], row["CreationDate"]) : DBNull.Value;
                row["CancellationAcceptedAt"] = row.GetBool("IsCancelled") ? Coalesce(item["CompletedAt"], row["CreationDate"]) : DBNull.Value;
                row["ServedAt"] = row.GetBool("IsCancelled") ? DBNull.Value : item["CompletedAt"];
                // This reads the ServedAt assigned just above, so it must follow that line. Served
                // at 12:10 gives 12:40, and no ServedAt gives DBNull.
                row["ServedAcceptedAt"] = row.GetNullableDate("ServedAt")?.AddMinutes(30) is DateTime servedAcceptedAt ? servedAcceptedAt : DBNull.Value;
                row["PreparationHasBeenPrinted"] = item["Printed"];
                row["IsValidForKds"] = true;

                // Status is derived only after all timestamps are set. PreparationUpdatedAt then
                // takes the latest stage present, checked from cancelled back to ordered.
                UpdateLineStatus(row);
                row["PreparationUpdatedAt"] = Coalesce(row["CancelledAt"], row["ServedAt"], row["CookingFinishedAt"], row["CookingStartedAt"], row["OrderedAt"]);
            });

            var operations = new SqlOperations(linesTable, false);
            foreach (var row in linesTable.GetRows())
            {
                operations.Update(dbWriter, row);
            }

            RemoveDisplayPreparationTables(data);
        }

        /// <summary>
        /// Picks the status from the most advanced timestamp present: served, then finished or
        /// started cooking (both map to Cooking), then ordered. With none of these it is New, and
        /// cancellation times are not consulted.
        /// </summary>
        private void UpdateLineStatus(DataRow row)
        {
            if (row.GetNullableDate("ServedAt").HasValue)
            {
                row["Status"] = TicketLineStatus.Served;
                return;
            }

            if (row.GetNullableDate("CookingFinishedAt").HasValue)
            {
                row["Status"] = TicketLineStatus.Cooking;
                return;
            }

            if (row.GetNullableDate("CookingStartedAt").HasValue)
            {
                row["Status"] = TicketLineStatus.Cooking;
                return;
            }

            if (row.GetNullableDate("OrderedAt").HasValue)
            {
                row["Status"] = TicketLineStatus.PendingPreparation;
                return;
            }

            row["Status"] = TicketLineStatus.New;
        }

        private object Coalesce(params object[] values)
        {
            // Returns the first value that is neither null nor DBNull, or DBNull when all are
            // empty. A null array counts as empty.
            return (values ?? Array.Empty<object>()).FirstOrDefault(x => x != null && x != DBNull.Value) ?? DBNull.Value;
        }

        private static void RemoveDisplayPreparationTables(DataSet data)
        {
            // Each table is removed only if present, so a DataSet lacking any of them is accepted.
            if (data.Tables.Contains("DisplayPreparationItemAddin"))
            {
                data.RemoveTable("DisplayPreparationItemAddin");
            }

            if (data.Tables.Contains("DisplayPreparationItem"))
            {
                data.RemoveTable("DisplayPreparationItem");
            }

            if (data.Tables.Contains("DisplayPreparation"))
            {
                data.RemoveTable("DisplayPreparation");
            }
        }
    }
}
