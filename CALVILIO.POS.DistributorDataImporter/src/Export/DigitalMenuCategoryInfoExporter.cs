/*
 * Exports one row per catalogue category with its digital-menu name and text, looked up category
 * by category in the textual-info repository. No table is produced unless the smart menu module is
 * enabled in the server settings.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Export
{
    public class DigitalMenuCategoryInfoExporter : ITableExporter
    {
        private readonly IDigitalMenuItemTextualInfoRepository digitalMenuItemTextualInfoRepository;
        private readonly ICategoryRepository categoryRepository;

        public DigitalMenuCategoryInfoExporter(IDigitalMenuItemTextualInfoRepository digitalMenuItemTextualInfoRepository, ICategoryRepository categoryRepository)
        {
            this.digitalMenuItemTextualInfoRepository = digitalMenuItemTextualInfoRepository;
            this.categoryRepository = categoryRepository;
        }

        public Maybe<DataTable> GetTableToExport(ServerSettings settings)
        {
            // Returns Maybe.Empty, meaning no table at all, which is different from a table with
            // no rows.
            if (!settings.EnableSmartMenuModule) return Maybe<DataTable>.Empty;

            DataTable table = CreateTable();
            categoryRepository.FindAll()
                              .Each(category =>
                              {
                                  // One repository lookup per category. A category with no stored
                                  // info gets empty strings, because all three columns reject null
                                  // on Rows.Add.
                                  var categoryInfo = digitalMenuItemTextualInfoRepository.FindBy(category);
                                  table.Rows.Add(new object[]
                                  {
                                      category.Name,
                                      categoryInfo?.Name ?? "",
                                      categoryInfo?.Text ?? ""
                                  });
                              });

            return table;
        }

        private static DataTable CreateTable()
        {
            var table = new DataTable("Textos Categorías Carta Digital");

            table.Columns.Add("Nombre categoría", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Nombre en carta digital", typeof(string)).AllowDBNull = false;
            table.Columns.Add("Texto en carta digital", typeof(string)).AllowDBNull = false;
            return table;
        }
    }
}
