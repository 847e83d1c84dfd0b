/*
 * Turns display profiles of Type "0" into Type "3" and adds three nullable Pos columns. It also
 * drops the Product AdjustIngredientsOnSale column and the TicketLineRemovedIngredient table. Each
 * step runs only if its table is present and edits the DataSet in place.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_690_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            ConvertPosDisplayProfilesToWebPosProfiles(data);
            AddDesktopProfilesToPos(data);
            RemoveAdjustIngredientsOnSaleFromProduct(data);
            RemoveTicketLineRemovedIngredient(data);
        }

        private void RemoveTicketLineRemovedIngredient(DataSet data)
        {
            if (data.Tables.Contains(nameof(TicketLineRemovedIngredient)))
            {
                // Removes the table through DataTableCollection directly rather than through the
                // RemoveTable extension used by other steps.
                data.Tables.Remove(nameof(TicketLineRemovedIngredient));
            }            
        }

        private void RemoveAdjustIngredientsOnSaleFromProduct(DataSet data)
        {
            if (data.Tables.Contains(nameof(Product)))
            {
                data.RemoveColumn(nameof(Product), nameof(Product.AdjustIngredientsOnSale));
            }
        }

        private void ConvertPosDisplayProfilesToWebPosProfiles(DataSet data)
        {
            if (data.Tables.Contains(nameof(DisplayProfile)))
            {
                data.Tables[nameof(DisplayProfile)].Rows.Cast<DataRow>()
                    .Where(x => x.GetString("Type") == "0")
                    .Each(x =>
                    {
                        x["Type"] = "3";
                    });
            }
        }

        private void AddDesktopProfilesToPos(DataSet data)
        {
            if (data.Tables.Contains(nameof(Pos)))
            {
                // DesktopActionDisplayProfileId and LegacyPosType, added here through
                // AddNullColumn, are the Pos columns that Downgrade_680_0_0 reads per row and then
                // drops.
                data.AddNullColumn<int>(nameof(Pos), "SearchMode");
                data.AddNullColumn<int>(nameof(Pos), "DesktopActionDisplayProfileId");
                data.AddNullColumn<string>(nameof(Pos), "LegacyPosType");
            }
        }
    }
}
