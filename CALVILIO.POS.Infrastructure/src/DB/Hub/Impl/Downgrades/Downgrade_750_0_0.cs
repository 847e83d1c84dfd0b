/*
 * Downgrades the KitchenDisplay table by replacing its PrintMode column with a PrintOnComplete
 * flag computed from each row's print mode, so that older schemas get the column they expect.
 */
using System.Data;
using CALVILIO.POS.Common.KitchenDisplays;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_750_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemovePrintModeFromKitchenDisplay(data);
        }

        private void RemovePrintModeFromKitchenDisplay(DataSet data)
        {
            // Data sets without this table have nothing to convert and pass through unchanged.
            if (data.Tables.Contains(nameof(KitchenDisplay)))
            {
                // True only where the print mode is OnComplete; this runs before PrintMode is
                // removed.
                data.AddNotNullColumn(nameof(KitchenDisplay), nameof(KitchenDisplay.PrintOnComplete), row => row.GetInt(nameof(KitchenDisplay.PrintMode)) == (int)DisplayPreparationPrintMode.OnComplete);
                data.RemoveColumn(nameof(KitchenDisplay), nameof(KitchenDisplay.PrintMode));
            }
        }
    }
}
