/*
 * Attaches named texts for the digital menu to categories. Each row's category is found by exact
 * name, the row's name and text are passed to the textual info service, and the session is
 * flushed. A missing category throws ArgumentException and stops the import at that row.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.Stack.Persistence;
using System;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import;

public class DigitalMenuExtraCategoryInfoImporter : IImporter
{
    private readonly IDigitalMenuItemTextualInfoService digitalMenuItemTextualInfoService;

    public DigitalMenuExtraCategoryInfoImporter(IDigitalMenuItemTextualInfoService digitalMenuItemTextualInfoService)
    {
        this.digitalMenuItemTextualInfoService = digitalMenuItemTextualInfoService;
    }

    public void Import(DataToImport data, GlobalProgressTracker tracker)
    {
        foreach (var row in data.GetDigitalMeniCategortExtraInfo())
        {
            tracker.DescribeCurrentItemInProgress("Texto en carta digital de la categoría: {0}", row.CategoryName);
            // No deletion-date filter is applied here, so the match can be a deleted category.
            var category = UnitOfWork.CurrentSession.Query<Category>().FirstOrDefault(x => x.Name == row.CategoryName);
            if (category == null)
            {
                throw new ArgumentException(row.CategoryName, $"No se pudo encontrar la categoría con nombre {row.CategoryName} en la importación de la carta digital.");
            }
            // What happens to an existing text with the same name is decided by the service, not
            // here.
            digitalMenuItemTextualInfoService.Synchronize(category, row.Name, row.Text);
            UnitOfWork.CurrentSession.Flush();
        }
    }
}
