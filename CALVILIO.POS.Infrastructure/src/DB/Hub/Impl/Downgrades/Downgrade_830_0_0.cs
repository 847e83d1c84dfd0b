/*
 * Removes print template, supplier, point of sale, warehouse and kitchen columns plus two whole
 * tables from a DataSet, in the order ApplyTo lists. Unlike the column removals in the other
 * downgrade steps, most guards here check that both the table and the named column exist before
 * removing anything, so data that already lacks them passes through without a call.
 */
using System.Data;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl.Downgrades
{
    public class Downgrade_830_0_0 : IDowngrade
    {
        public void ApplyTo(DataSet data)
        {
            RemovePrintTemplateColumnFromPrintTemplate(data);

            RemoveShowGlobalIdQRFromPrintTemplate(data);

            RemoveHidePricesFromSupplier(data);

            RemoveSupplierWarehouseNotes(data);

            RemoveScreensaverConfigurationFromPos(data);

            RemoveNotesFromWarehouse(data);

            RemoveKitchenPrinterTemplateIdFromKitchenPrinter(data);

            RemoveKitchenDisplayCounterFilterStatus(data);
        }

        private void RemovePrintTemplateColumnFromPrintTemplate(DataSet data)
        {
            // The table and the column share the name PrintTemplate; the column is removed while
            // the table stays.
            if (data.Tables.Contains("PrintTemplate") && data.ExistsColumn("PrintTemplate", "PrintTemplate"))
            {
                data.RemoveColumn("PrintTemplate", "PrintTemplate");
            }
        }

        private void RemoveShowGlobalIdQRFromPrintTemplate(DataSet data)
        {
            if (data.Tables.Contains("PrintTemplate") && data.ExistsColumn("PrintTemplate", "ShowGlobalIdQR"))
            {
                data.RemoveColumn("PrintTemplate", "ShowGlobalIdQR");
            }
        }

        private void RemoveHidePricesFromSupplier(DataSet data)
        {
            if (data.Tables.Contains("Supplier") && data.ExistsColumn("Supplier", "HidePrices"))
            {
                data.RemoveColumn("Supplier", "HidePrices");
            }
        }

        private void RemoveSupplierWarehouseNotes(DataSet data)
        {
            if (data.Tables.Contains("SupplierWarehouseNotes"))
            {
                // Calls DataTableCollection.Remove directly instead of the RemoveTable extension;
                // the Contains guard keeps it from throwing on a missing table.
                data.Tables.Remove("SupplierWarehouseNotes");
            }
        }

        private void RemoveScreensaverConfigurationFromPos(DataSet data)
        {
            // The guard tests only DisplayScreenSaverEnabled, and all five screensaver columns are
            // removed whenever it is present.
            if (data.Tables.Contains("Pos") && data.ExistsColumn("Pos", "DisplayScreenSaverEnabled"))
            {
                data.RemoveColumn("Pos", "DisplayScreenSaverEnabled");
                data.RemoveColumn("Pos", "DisplayScreenSaverTimeToShowInSeconds");
                data.RemoveColumn("Pos", "DisplayScreenSaverImageId");
                data.RemoveColumn("Pos", "DisplayScreenSaverType");
                data.RemoveColumn("Pos", "DisplayScreenSaverUrl");
            }
        }

        private void RemoveNotesFromWarehouse(DataSet data)
        {
            // Warehouse loses only its Notes column; the supplier-side notes went earlier with the
            // SupplierWarehouseNotes table.
            if (data.Tables.Contains("Warehouse") && data.ExistsColumn("Warehouse", "Notes"))
            {
                data.RemoveColumn("Warehouse", "Notes");
            }
        }

        private void RemoveKitchenPrinterTemplateIdFromKitchenPrinter(DataSet data)
        {
            if (data.Tables.Contains("KitchenPrinter") && data.ExistsColumn("KitchenPrinter", "KitchenPrintTemplateId"))
            {
                data.RemoveColumn("KitchenPrinter", "KitchenPrintTemplateId");
            }
        }

        private void RemoveKitchenDisplayCounterFilterStatus(DataSet data)
        {
            // Unlike the table removal above, this one goes through the RemoveTable extension.
            if (data.Tables.Contains("KitchenDisplayCounterFilterStatus"))
            {
                data.RemoveTable("KitchenDisplayCounterFilterStatus");
            }
        }
    }
}
