/*
 * Downgrades a hub DataSet by rebuilding kitchen display links and dropping data the older schema
 * lacks. The kitchen display step replaces the KitchenDisplaySaleCenter table with a
 * KitchenDisplayPointOfSale table. Three lookups turn sale centers into POS groups and POS rows
 * into their groups, and each display is linked to every POS whose group is reachable through one
 * of its sale centers. The step then drops two line status tables, removes and adds KitchenDisplay
 * columns and remaps display types. Other steps drop columns from PreparationOrder, SaleFormat,
 * SaleCenter and Warehouse, and each is skipped when its table is absent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_790_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            MigrateKitchenDisplays(data);
            RemoveInactivityConfigurationFromSaleCenter(data);
            RemoveRestockSupplierSearchModeToWarehouse(data);
        }

        private void RemoveInactivityConfigurationFromSaleCenter(DataSet data)
        {
            if (!data.Tables.Contains("SaleCenter"))
            {
                return;
            }

            data.RemoveColumn("SaleCenter", "EnableInactivityConfiguration");
            data.RemoveColumn("SaleCenter", "MinutesInactivityConfiguration");
        }

        /// <summary>
        /// Runs the kitchen display step first, then the preparation order and sale format column
        /// removals; each checks only its own tables.
        /// </summary>
        private void MigrateKitchenDisplays(DataSet data)
        {
            PrepareKitchenDisplayTable(data);
            PreparePreparationOrderTable(data);
            PrepareSaleFormatTable(data);
        }

        private void PreparePreparationOrderTable(DataSet data)
        {
            if (!data.Tables.Contains("PreparationOrder"))
            {
                return;
            }

            data.RemoveColumn("PreparationOrder", "OnRequestedStartPreparation");
            data.RemoveColumn("PreparationOrder", "OnPendingPreparationStartCooking");
        }

        private void PrepareSaleFormatTable(DataSet data)
        {
            if (!data.Tables.Contains("SaleFormat"))
            {
                return;
            }

            data.RemoveColumn("SaleFormat", "PreparationTimeInMinutes");
            data.RemoveColumn("SaleFormat", "PreparationTimeWarningMinutes");
        }

        private void PrepareKitchenDisplayTable(DataSet data)
        {
            // Runs only when KitchenDisplaySaleCenter exists, but then it also reads
            // SaleCenterPosGroups, PosGroup, SaleCenter and Pos without checking for them, so
            // those tables must be present too.
            void MigrateKitchenDisplaySaleCenter()
            {
                if (!data.Tables.Contains("KitchenDisplaySaleCenter"))
                {
                    return;
                }

                // The new table joins the DataSet empty; rows are added to this same instance
                // below.
                var kitchenDisplayPointOfSale = CreateKitchenDisplayPointOfSale();
                data.Tables.Add(kitchenDisplayPointOfSale);

                var posGroupIdsBySaleCenterId = GetPosGroupIdsBySaleCenterId(data);
                // Reads KitchenDisplaySaleCenter, which is why that table is removed only at the
                // end of this function.
                var saleCenterIdsByKitchenDisplayId = GetSaleCenterIdsByKitchenDisplayId(data);
                var posGroupIdsByPosId = GetPosGroupIdsByPosId(data);

                // Example: display 5 links sale centers 1 and 2. Center 1 is valid for all groups
                // and the non-deleted groups are 10 and 11; center 2 lists group 12. POS 100 is in
                // group 11 and POS 101 in group 13. The group set for display 5 is {10, 11, 12},
                // so only the row (5, 100) is added.
                saleCenterIdsByKitchenDisplayId.Each(kdsGroup =>
                {
                    var saleCenterIds = saleCenterIdsByKitchenDisplayId[kdsGroup.Key];

                    // Sale centers missing from the lookup, such as deleted ones, add no groups;
                    // Distinct keeps each group once.
                    var posGroupIds = saleCenterIds
                        .Where(saleCenterId => posGroupIdsBySaleCenterId.ContainsKey(saleCenterId))
                        .SelectMany(saleCenterId => posGroupIdsBySaleCenterId[saleCenterId])
                        .Distinct()
                        .ToArray();

                    // Distinct yields each POS at most once per display, so the (KitchenDisplayId,
                    // PosId) key of the new table is never hit twice. A display whose centers
                    // reach no group gets no rows.
                    posGroupIdsByPosId
                        .Where(x => x.Value.Intersect(posGroupIds).Any())
                        .Select(x => x.Key)
                        .Distinct()
                        .ToArray()
                        .Each(posId =>
                        {
                            kitchenDisplayPointOfSale.Rows.Add(kdsGroup.Key, posId);
                        });
                });

                data.Tables.Remove("KitchenDisplaySaleCenter");
            }

            // Each line status table is removed only if present.
            void RemoveUnusedTables()
            {
                if (data.Tables.Contains("KitchenDisplayMainLineStatus"))
                {
                    data.Tables.Remove("KitchenDisplayMainLineStatus");
                }

                if (data.Tables.Contains("KitchenDisplaySecondaryLineStatus"))
                {
                    data.Tables.Remove("KitchenDisplaySecondaryLineStatus");
                }
            }

            void RemoveAndAdjustColumnsFromKitchenDisplay()
            {
                if (!data.Tables.Contains("KitchenDisplay"))
                {
                    return;
                }

                data.RemoveColumn("KitchenDisplay", "PreparationEntryDirection");
                data.RemoveColumn("KitchenDisplay", "Rows");
                data.RemoveColumn("KitchenDisplay", "JsonStyleRules");
                data.RemoveColumn("KitchenDisplay", "MarkAsServedOnReadyToServe");
                data.RemoveColumn("KitchenDisplay", "EnableStartCookingButton");
                data.RemoveColumn("KitchenDisplay", "EnableFinishCookingButton");
                data.RemoveColumn("KitchenDisplay", "EnableServePreparationButton");
                data.RemoveColumn("KitchenDisplay", "EnablePrintOrderButton");

                // Both sort mode columns are added as int, with 0 passed as their value.
                data.AddNotNullColumn<int>("KitchenDisplay", "TicketPreparationSortMode", 0);
                data.AddNotNullColumn<int>("KitchenDisplay", "DisplayPreparationSortMode", 0);

                // Display type 0 is kept and every other type becomes 2.
                data.Tables["KitchenDisplay"]
                    .GetRows()
                    .Where(x => Convert.ToInt32(x["Type"]) != 0)
                    .Each(x => x["Type"] = 2);
            }

            MigrateKitchenDisplaySaleCenter();
            RemoveUnusedTables();
            RemoveAndAdjustColumnsFromKitchenDisplay();
        }

        /// <summary>
        /// Maps each non-deleted sale center id to POS group ids. Centers flagged
        /// ValidForAllPosGroups get the ids of all PosGroup rows without a DeletionDate; others get
        /// their SaleCenterPosGroups ids in ascending order.
        /// </summary>
        private IDictionary<int, int[]> GetPosGroupIdsBySaleCenterId(DataSet data)
        {
            var currentPosGroupsIdsBySaleCenter = data.Tables["SaleCenterPosGroups"]
                .GetRows()
                .Select(x => new
                {
                    Id = x.GetInt("SaleCenterId"),
                    GroupId = x.GetInt("PosGroupId")
                })
                .OrderBy(x => x.Id)
                .GroupBy(x => x.Id)
                .ToDictionary(x => x.Key, y =>
                {
                    return y
                        .Select(x => x.GroupId)
                        .OrderBy(x => x)
                        .ToArray();
                });

            // Deferred query: it is enumerated again, at ToArray, for each sale center valid for
            // all groups.
            var allPosGroupIds = data.Tables["PosGroup"]
                .GetRows()
                .Where(x => !x.GetNullableDate("DeletionDate").HasValue)
                .Select(x => x.GetInt("Id"));

            // A sale center that is not valid for all groups and has no SaleCenterPosGroups rows
            // gets an empty list of group ids.
            return data.Tables["SaleCenter"]
                .GetRows()
                .Where(x => !x.GetNullableDate("DeletionDate").HasValue)
                .Select(x => new
                {
                    Id = x.GetInt("Id"),
                    posGroupIds = x.GetBool("ValidForAllPosGroups")
                        ? allPosGroupIds
                        : (currentPosGroupsIdsBySaleCenter.ContainsKey(x.GetInt("Id"))
                            ? currentPosGroupsIdsBySaleCenter[x.GetInt("Id")]
                            : new int[0])
                })
                .ToDictionary(x => x.Id, y => y.posGroupIds.ToArray());
        }

        /// <summary>
        /// Groups KitchenDisplaySaleCenter rows by display id into sorted arrays of sale center
        /// ids; a display with no rows there has no key.
        /// </summary>
        private IDictionary<int, int[]> GetSaleCenterIdsByKitchenDisplayId(DataSet data)
        {
            return data.Tables["KitchenDisplaySaleCenter"]
                .GetRows()
                .Select(x => new
                {
                    Id = x.GetInt("KitchenDisplayId"),
                    SaleCenterId = x.GetInt("SaleCenterId")
                })
                .OrderBy(x => x.Id)
                .GroupBy(x => x.Id)
                .ToDictionary(x => x.Key, y =>
                {
                    return y
                        .Select(x => x.SaleCenterId)
                        .OrderBy(x => x)
                        .ToArray();
                });
        }

        /// <summary>
        /// Maps each POS id to its sorted group ids; one row per POS gives a one-element array.
        /// </summary>
        private IDictionary<int, int[]> GetPosGroupIdsByPosId(DataSet data)
        {
            return data.Tables["Pos"]
                .GetRows()
                .Select(x => new
                {
                    Id = x.GetInt("Id"),
                    GroupId = x.GetInt("GroupId")
                })
                .OrderBy(x => x.Id)
                .GroupBy(x => x.Id)
                .ToDictionary(x => x.Key, y =>
                {
                    return y
                        .Select(x => x.GroupId)
                        .OrderBy(x => x)
                        .ToArray();
                });
        }

        /// <summary>
        /// Creates the empty link table with int columns KitchenDisplayId and PosId that together
        /// form the primary key, so adding a duplicate pair throws a ConstraintException.
        /// </summary>
        private DataTable CreateKitchenDisplayPointOfSale()
        {
            var kitchenDisplayPointOfSale = new DataTable("KitchenDisplayPointOfSale");
            kitchenDisplayPointOfSale.Columns.Add("KitchenDisplayId", typeof(int));
            kitchenDisplayPointOfSale.Columns.Add("PosId", typeof(int));
            kitchenDisplayPointOfSale.PrimaryKey = new[]
            {
                kitchenDisplayPointOfSale.Columns[0],
                kitchenDisplayPointOfSale.Columns[1]
            };
            return kitchenDisplayPointOfSale;
        }

        private void RemoveRestockSupplierSearchModeToWarehouse(DataSet data)
        {
            if (!data.Tables.Contains("Warehouse"))
            {
                return;
            }

            data.RemoveColumn("Warehouse", "RestockSupplierSearchMode");
        }
    }
}
