/*
 * Downgrades a hub DataSet to the older schema through seven independent steps run by ApplyTo.
 * Most of them drop a column or table and do nothing when their table is missing. Two steps
 * rewrite data. Recipe ingredient quantities are converted out of each product's recipe unit
 * before Product loses RecipeUnitId, and kitchen print template width 2 is mapped to 1.
 */
using System;
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_810_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemoveVisualizationModeFromKitchenDisplay(data);
            RemoveWorkplaceAdditionalPrintTemplates(data);
            RemoveNumberOfTicketLinesFromActionDisplayProfile(data);
            RemoveMaxOrderDaysFromSmartMenuOrderSettings(data);
            RemoveRecipeUnit(data);
            RemoveAdditionModeFromAddinRole(data);
            ChangeKithchenPrintTemplateFrom48ColumnsTo42Columns(data);
        }

        private void ChangeKithchenPrintTemplateFrom48ColumnsTo42Columns(DataSet data)
        {
            if (data.Tables.Contains("KitchenPrintTemplate"))
            {
                data.GetRows("KitchenPrintTemplate").ToList()
                .ForEach(row =>
                {
                    // Width 2 becomes 1; any other width is written back unchanged. ToList
                    // collects the rows before any of them is written.
                    row["Width"] = row.GetInt("Width") == 2 ? 1 : row.GetInt("Width");
                });
            }
        }

        private void RemoveAdditionModeFromAddinRole(DataSet data)
        {
            if (!data.Tables.Contains("AddinRole"))
            {
                return;
            }

            data.RemoveColumn("AddinRole", "AdditionMode");
        }

        private void RemoveRecipeUnit(DataSet data)
        {
            // Needs all three tables; if any is missing, no quantities change and RecipeUnitId
            // stays.
            if (!data.Tables.Contains("ProductRecipe")
                || !data.Tables.Contains("Product")
                || !data.Tables.Contains("UnitOfMeasurement"))
            {
                return;
            }

            // Ingredients are grouped by ProductId, so each product's recipe unit factor is looked
            // up once for all its rows.
            data.Tables["ProductRecipe"].Rows.Cast<DataRow>()
                .GroupBy(row => row.GetInt("ProductId"))
                .Each(group =>
                {
                    // Single throws if the product id matches no Product row or more than one; the
                    // same holds for the unit id below.
                    int recipeUnitId = data.Tables["Product"].Rows.Cast<DataRow>()
                        .Single(x => x.GetInt("Id") == group.Key).GetInt("RecipeUnitId");

                    decimal unitToBaseFactor = data.Tables["UnitOfMeasurement"].Rows.Cast<DataRow>()
                        .Single(x => x.GetInt("Id") == recipeUnitId).GetDecimal("UnitToBaseFactor");

                    group.Each(ingredient =>
                    {
                        // Example: a stored quantity of 500, a factor of 1000 and a shrink rate of
                        // 0.1 give 0.5 and a total of 0.5 + 0.05 = 0.55, both rounded to three
                        // decimals. A factor of 0 throws DivideByZeroException.
                        decimal quantityInSaleUnits = ingredient.GetDecimal("QuantityInSaleUnits") / unitToBaseFactor;
                        decimal shrinkRate = ingredient.GetDecimal("ShrinkRate");
                        decimal totalQuantityInSaleUnits = quantityInSaleUnits + quantityInSaleUnits * shrinkRate;

                        ingredient["QuantityInSaleUnits"] = Math.Round(quantityInSaleUnits, 3);
                        ingredient["TotalQuantityInSaleUnits"] = Math.Round(totalQuantityInSaleUnits, 3);
                    });
                });

            // Dropped only after the loop, because the loop reads RecipeUnitId for each product.
            data.RemoveColumn("Product", "RecipeUnitId");
        }

        private void RemoveMaxOrderDaysFromSmartMenuOrderSettings(DataSet data)
        {
            if (!data.Tables.Contains("SmartMenuOrderSettings"))
            {
                return;
            }

            data.RemoveColumn("SmartMenuOrderSettings", "MaxOrderDays");
        }

        private void RemoveVisualizationModeFromKitchenDisplay(DataSet data)
        {
            if (!data.Tables.Contains("KitchenDisplay"))
            {
                return;
            }

            data.RemoveColumn("KitchenDisplay", "VisualizationMode");
        }

        private void RemoveWorkplaceAdditionalPrintTemplates(DataSet data)
        {
            if (!data.Tables.Contains("WorkplaceAdditionalPrintTemplates"))
            {
                return;
            }

            data.RemoveTable("WorkplaceAdditionalPrintTemplates");
        }

        private void RemoveNumberOfTicketLinesFromActionDisplayProfile(DataSet data)
        {
            if (!data.Tables.Contains("DisplayProfile"))
            {
                return;
            }

            data.RemoveColumn("DisplayProfile", "NumberOfTicketLines");
        }
    }
}
