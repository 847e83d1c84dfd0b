/*
 * Removes a table and several columns from a DataSet and rewrites Pos and display-profile rows, in
 * the order ApplyTo lists. Each step checks that its tables exist first, so a DataSet lacking one
 * skips that step. All changes happen in place on the DataSet passed in.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_680_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveSelectSaleLocationToQuickActionsOfWebPos(data);
            ConvertPosToWebOrPCAsNeeded(data);
            RemoveLocationButtonAmountModeFromSaleCenter(data);
            RemoveGenerateLossFromLineCancellationReason(data);
            RemoveTipInBalanceFromPaymentMethod(data);
            RemoveCategorySaleCenters(data);
        }

        private void RemoveCategorySaleCenters(DataSet data)
        {
            // The CategorySaleCenters table and the Category column are checked separately, so
            // either can be removed without the other.
            if (data.Tables.Contains("CategorySaleCenters"))
            {
                data.RemoveTable("CategorySaleCenters");
            }
            if (data.Tables.Contains("Category"))
            {
                data.RemoveColumn("Category", "ValidForAllSaleCenters");
            }
        }

        private void RemoveTipInBalanceFromPaymentMethod(DataSet data)
        {
            if (data.Tables.Contains("PaymentMethod"))
            {
                data.RemoveColumn("PaymentMethod", "IncludeTipInBalance");
            }
        }

        private void RemoveGenerateLossFromLineCancellationReason(DataSet data)
        {
            if (data.Tables.Contains("LineCancellationReason"))
            {
                data.RemoveColumn("LineCancellationReason", nameof(LineCancellationReason.GenerateLoss));
            }
        }

        private void RemoveLocationButtonAmountModeFromSaleCenter(DataSet data)
        {
            if (data.Tables.Contains("SaleCenter"))
            {
                data.RemoveColumn("SaleCenter", nameof(SaleCenter.LocationButtonAmountMode));
            }
        }

        private void ConvertPosToWebOrPCAsNeeded(DataSet data)
        {
            if (data.Tables.Contains("Pos"))
            {
                data.Tables["Pos"].GetRows().Each(x =>
                {
                    var legacyPosType = x.GetString("LegacyPosType");
                    var posType = x.GetString("Type");

                    // LegacyPosType decides first: "0" restores Type "0" and copies
                    // DesktopActionDisplayProfileId into ActionDisplayProfileId, and "3" forces
                    // Type "3". Any other legacy value only turns a current Type "0" into "3",
                    // e.g. legacy "7" with Type "0" ends as "3".
                    if (legacyPosType == "0")
                    {
                        x["Type"] = "0";
                        x["ActionDisplayProfileId"] = x.GetInt("DesktopActionDisplayProfileId");
                    }
                    else if (legacyPosType == "3")
                    {
                        x["Type"] = "3";
                    }
                    else if (posType == "0")
                    {
                        x["Type"] = "3";
                    }
                });                

                // The two source columns are dropped only after the loop, because every row reads
                // them above.
                data.RemoveColumn("Pos", "DesktopActionDisplayProfileId");
                data.RemoveColumn("Pos", "LegacyPosType");
            }
        }

        private void RemoveSelectSaleLocationToQuickActionsOfWebPos(DataSet data)
        {
            // Both tables must exist, and only display profiles of Type "3" have their quick
            // actions examined.
            if (data.Tables.Contains("DisplayProfileQuickAction") && data.Tables.Contains("DisplayProfile"))
            {
                data.Tables["DisplayProfile"].GetRows()
                    .Where(r => r.GetString("Type") == "3")
                    .SelectMany(r =>
                    {
                        var profileId = r.GetInt("Id");
                        var columns = r.GetInt("MainViewActionButtonColumns");

                        return data.Tables["DisplayProfileQuickAction"].Rows.Cast<DataRow>()
                            .Where(b => b.GetInt("DisplayProfileId") == profileId && b.GetInt("Position") == (columns - 2))
                            .ToArray();
                    })
                    .ToArray()
                    .Each(data.Tables["DisplayProfileQuickAction"].Rows.Remove);
            }
        }
    }
}
