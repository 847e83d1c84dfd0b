/*
 * Removes scale-related tables and module rows and drops three flag columns. It also converts the
 * ticket's required minimum amount into a per-companion amount. Steps run in ApplyTo order, each
 * guarded by a table check, and all edit the DataSet in place.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_700_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveScaleSystem(data);
            RemoveProductionPolicyFromWarehouse(data);
            RemovePrintInKitchenPrinterFromLineCancellationReason(data);
            RemoveShowTicketPreviewBeforePrintFromPos(data);
            RemoveMinRequiredTableAmountFromTicket(data);
        }

        private void RemoveMinRequiredTableAmountFromTicket(DataSet data)
        {
            if (data.Tables.Contains(nameof(Ticket)))
            {
                // The rename has to come first, since the loop below reads and overwrites the
                // value under the new column name.
                data.RenameColumn(nameof(Ticket), nameof(Ticket.MinRequiredAmount), nameof(Ticket.MinTableCompanionAmount));

                data.Tables[nameof(Ticket)].GetRows().Each(row =>
                {
                    var tableCompanions = row.GetNullableInt(nameof(Ticket.TableCompanions));
                    // Null or zero TableCompanions yields zero, which avoids a division by zero.
                    // Otherwise the amount is split per companion, e.g. 25 with 4 companions gives
                    // 6.25, before it is passed to the aliased Math.Round with 3.
                    row[nameof(Ticket.MinTableCompanionAmount)] = Math.Round(tableCompanions.HasValue == false || tableCompanions.Value == 0 ? decimal.Zero : row.GetDecimal(nameof(Ticket.MinTableCompanionAmount)) / tableCompanions.Value, 3);
                });
            }
        }

        private void RemovePrintInKitchenPrinterFromLineCancellationReason(DataSet data)
        {
            if (data.Tables.Contains(nameof(LineCancellationReason)))
            {
                data.RemoveColumn("LineCancellationReason", nameof(LineCancellationReason.PrintInKitckenPrinter));
            }
        }

        private void RemoveShowTicketPreviewBeforePrintFromPos(DataSet data)
        {
            if (data.Tables.Contains(nameof(Pos)))
            {
                data.RemoveColumn("Pos", nameof(Pos.ShowTicketPreviewBeforePrint));
            }
        }

        private void RemoveProductionPolicyFromWarehouse(DataSet data)
        {
            if (data.Tables.Contains("Warehouse"))
            {
                data.RemoveColumn("Warehouse", nameof(Warehouse.ProductionCostPricePolicy));
            }
        }

        private void RemoveScaleSystem(DataSet data)
        {
            // Each scale table is removed only if it exists, so a DataSet holding just some of
            // them is handled.
            new[] { "ScaleCounter", "ScaleKey", "ScaleSection" }.Each(table =>
            {
                if (data.Tables.Contains(table))
                {
                    data.Tables.Remove(table);
                }
            });

            if (data.Tables.Contains(nameof(RequiredModule)))
            {
                // ToList materializes the matches before Delete runs. Delete marks an unchanged
                // row as Deleted rather than taking it out of the collection, while a newly added
                // row is removed at once.
                data.Tables[nameof(RequiredModule)].GetRows().Where(x => x.GetString(nameof(RequiredModule.Module)) == "ScaleSystem").ToList().ForEach(x =>
                {
                    x.Delete();
                });;                
            }            
        }
    }
}
