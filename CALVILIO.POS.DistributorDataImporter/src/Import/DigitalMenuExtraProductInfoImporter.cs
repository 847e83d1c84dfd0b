/*
 * Attaches named texts for the digital menu to products and menus. Each row's ProductName is
 * looked up both as a product and as a menu, and the text is synchronized onto every one found. A
 * name shared by a product and a menu therefore updates both. The import throws only when neither
 * exists, and it flushes after each row.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.Stack.Persistence;
using System;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class DigitalMenuExtraProductInfoImporter : IImporter
{
    private readonly IDigitalMenuItemTextualInfoService digitalMenuItemTextualInfoService;

    public DigitalMenuExtraProductInfoImporter(IDigitalMenuItemTextualInfoService digitalMenuItemTextualInfoService)
    {
        this.digitalMenuItemTextualInfoService = digitalMenuItemTextualInfoService;
    }

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        foreach (var row in data.GetDigitalMenuProductExtraInfo())
        {
            tracker.DescribeCurrentItemInProgress("Texto en carta digital del producto: {0}", row.ProductName);
            // Both lookups run for every row, by exact name and without a deletion-date filter.
            var product = UnitOfWork.CurrentSession.Query<Product>().FirstOrDefault(x => x.Name == row.ProductName);
            var menu = UnitOfWork.CurrentSession.Query<Menu>().FirstOrDefault(x => x.Name == row.ProductName);
            if (product == null && menu == null)
            {
                throw new ArgumentException(row.ProductName, $"No se pudo encontrar el producto con nombre {row.ProductName} en la importación de la carta digital.");
            }
            if (product != null)
            {
                digitalMenuItemTextualInfoService.Synchronize(product, row.Name, row.Text);
            }
            if (menu != null)
            {
                digitalMenuItemTextualInfoService.Synchronize(menu, row.Name, row.Text);
            }
            // The flush runs once per row, after both possible updates.
            UnitOfWork.CurrentSession.Flush();
        }
    }
}
