/*
 * Exports digital-menu names and texts for products and menus into a single "Textos Productos
 * Carta Digital" table. Nothing is produced when the smart menu module is disabled. All products
 * are loaded and written first, then all menus. Each item is looked up by its id in the
 * textual-info repository and appended through AddInfoToTable, so a row carries no mark of whether
 * it came from a product or a menu.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Server.Services;
using System.Data;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Export
{
    public class DigitalMenuProductInfoExporter : ITableExporter
    {
        private readonly IDigitalMenuItemTextualInfoRepository digitalMenuItemTextualInfoRepository;
        private readonly IProductLoader productLoader;

        public DigitalMenuProductInfoExporter(IDigitalMenuItemTextualInfoRepository digitalMenuItemTextualInfoRepository, IProductLoader productLoader)
        {
            this.digitalMenuItemTextualInfoRepository = digitalMenuItemTextualInfoRepository;
            this.productLoader = productLoader;
        }

        public Maybe<DataTable> GetTableToExport(ServerSettings settings)
        {
            if (!settings.EnableSmartMenuModule) return Maybe<DataTable>.Empty;

            DataTable table = CreateTable();
            productLoader.FindAllProducts(false, null)
                         .Each(product =>
                         {
                             // SingleOrDefault yields null when no info exists for the id. It
                             // throws InvalidOperationException when the repository returns more
                             // than one entry, which aborts the whole export.
                             var productInfo = digitalMenuItemTextualInfoRepository.FindAllBy<Product>(product.Id.AsArray())
                                                                                   .SingleOrDefault();
                             AddInfoToTable(table, product.Name, productInfo);
                         });
            // Menu rows are appended after every product row and use the same layout and the same
            // empty-string fallback.
            productLoader.FindAllMenus(false, null)
                         .Each(menu =>
                         {
                             var menuInfo = digitalMenuItemTextualInfoRepository.FindAllBy<Menu>(menu.Id.AsArray())
                                                                                .SingleOrDefault();
                             AddInfoToTable(table, menu.Name, menuInfo);
                         });

            return table;
        }

        /// <summary>
        /// Null info becomes empty strings, so the name and text cells are never null, even though
        /// these columns would accept null.
        /// </summary>
        private static void AddInfoToTable(DataTable table, string name, DigitalMenuItemTextualInfo digitalMenuItemTextualInfo)
        {
            var row = new object[]
            {
                name,
                digitalMenuItemTextualInfo?.Name ?? "",
                digitalMenuItemTextualInfo?.Text ?? "",
            };
            table.Rows.Add(row);
        }

        private static DataTable CreateTable()
        {
            var table = new DataTable("Textos Productos Carta Digital");

            table.Columns.Add("Nombre producto", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Nombre en carta digital", typeof(string)).AllowDBNull = true;
            table.Columns.Add("Texto en carta digital", typeof(string)).AllowDBNull = true;
            return table;
        }
    }
}
