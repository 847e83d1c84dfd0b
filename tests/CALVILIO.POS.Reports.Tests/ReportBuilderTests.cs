/*
 * Runs the report builders on hand-made DTOs and reads the exported files back. PDF output is
 * scanned for its text-show operators, and Excel output is opened with EPPlus. The two Table
 * helpers then turn either output into lists of rows keyed by column name. Every builder gets
 * LocalizeReport, the server's localizer built from a small Windsor container, so layout titles
 * come out translated. The helpers expect each exported dataset to be laid out as a title line, a
 * header line and data lines ending at a blank.
 */
using System.Text;
using System.Text.RegularExpressions;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using CALVILIO.POS.Infrastructure.Localization.Impl;
using OfficeOpenXml;
using Xunit;

namespace CALVILIO.POS.Reports.Tests
{
    public class ReportBuilderTests
    {
        // The server's report localizer, translating the layouts through the languages of the lang folder.
        private static readonly Func<Stream, string, Stream> LocalizeReport = new ReportLocalizer(new LocalizerFactory(
            new WindsorContainer().Register(
                Component.For<ILocalizationParser>().ImplementedBy<LocalizationParser>(),
                Component.For<ILanguageProvider>().ImplementedBy<LanguageProvider>()).Kernel)).Localize;

        private static GlobalSalesReportDTO GlobalSales()
        {
            return new GlobalSalesReportDTO
            {
                From = new DateTime(2024, 3, 1),
                To = new DateTime(2024, 3, 31),
                CompanyDescription = "Bar La Plaza",
                CompanyDetails = "Terraza",
                Sales = new[]
                {
                    new GlobalSalesDTO("FS", 1042, new DateTime(2024, 3, 5), "Salon", "Mesa 7", 82.64m, 100m, "TPV barra"),
                    new GlobalSalesDTO("FS", 1043, new DateTime(2024, 3, 6), "Terraza", "Mesa 2", 20.66m, 25m, "TPV terraza")
                }
            };
        }

        [Fact]
        public void ExportTo_pdf_lays_out_the_report_parameters_and_its_sales_rows()
        {
            var pdf = new GlobalSalesReportBuilder(LocalizeReport).ExportTo(ReportFileType.PDF, GlobalSales());

            // The first five bytes are read as ASCII and must be the PDF header.
            Assert.StartsWith("%PDF-", Encoding.ASCII.GetString(pdf, 0, 5));
            var lines = PdfLines(pdf);
            // The embedded layout's title, translated by its localization key.
            Assert.Contains("Ventas Totales", lines);
            Assert.Contains("CompanyDescription: Bar La Plaza", lines);
            // The expected value comes from Localize.Text, so this assert follows the current
            // localization rather than a fixed string.
            Assert.Contains("RPT_NUMBER_OF_TICKETS: " + Localize.Text(Res.Doc.RPT_NUMBER_OF_TICKETS), lines);
            var sales = Table(lines, "GlobalSalesDTO");
            Assert.Equal(2, sales.Count);
            Assert.Equal("1042", sales[0]["Number"]);
            Assert.Equal("TPV barra", sales[0]["PosName"]);
            // The amount is compared as 100m.ToString() prints it, so the expected text follows
            // the current culture.
            Assert.Equal(100m.ToString(), sales[0]["GrossAmount"]);
            Assert.Equal("Mesa 2", sales[1]["SaleLocationName"]);
            // The report's own header fields come out as a one-row dataset of their own.
            Assert.Equal("Bar La Plaza", Table(lines, "GlobalSalesReportDTO").Single()["CompanyDescription"]);
        }

        [Fact]
        public void Purchases_by_supplier_totals_subreport_counts_each_document_once_and_only_the_chosen_supplier_and_warehouses()
        {
            var central = new WarehouseInListDTO { Id = 1, Name = "Central" };
            var supplier = new SupplierInListDTO { Id = 7, FiscalName = "Bebidas Norte SL" };
            // Every line carries the same document totals, 110 gross and 10 tax on 100 net, so
            // counting a document twice would show in the sums.
            Func<string, int, int, PurchaseDetailsBySupplierDTO> line = (document, warehouseId, supplierId) => new PurchaseDetailsBySupplierDTO
            {
                DocumentNumber = document, WarehouseId = warehouseId, WarehouseName = warehouseId == 1 ? "Central" : "Otro",
                SupplierId = supplierId, ProductName = "Agua", Tax1TaxPercentage = 10m, Tax1Gross = 110m, Tax1Tax = 10m, Tax1Net = 100m
            };
            var report = new PurchaseDetailsBySupplierReportDTO
            {
                Purchases = new[]
                {
                    // Three lines of one document repeat its totals; the others are of another
                    // warehouse or another supplier.
                    line("A-1", 1, 7), line("A-1", 1, 7), line("A-1", 1, 7),
                    line("B-1", 2, 7), line("C-1", 1, 8)
                }
            };

            // Only the Central warehouse and supplier 7 are chosen.
            var xlsx = new PurchaseDetailsBySupplierReportBuilder(LocalizeReport, new[] { central }, supplier).ExportTo(ReportFileType.Excel, report);

            using(var package = new ExcelPackage(new MemoryStream(xlsx)))
            {
                var sheet = package.Workbook.Worksheets.Single();
                Assert.Equal("Bebidas Norte SL", Parameter(sheet, "SupplierFiscalName"));
                // The titles of the embedded layout and of its subreport, translated by their keys.
                var firstColumn = Enumerable.Range(1, sheet.Dimension.End.Row).Select(r => sheet.Cells[r, 1].Value as string).ToList();
                Assert.Contains("Facturas de Proveedor", firstColumn);
                Assert.Contains("Resumen", firstColumn);
                // The parameter is written as the text "False".
                Assert.Equal("False", Parameter(sheet, "ShowTotalSummary"));
                // Three rows remain, the A-1 lines, which are the only lines both of warehouse 1
                // and of supplier 7.
                Assert.Equal(3, Table(sheet, "Purchases").Count);
                // A single Central row with 110 and 100 shows the three A-1 lines were summed as
                // one document, not tripled to 330 and 300.
                var totals = Table(sheet, "PurchaseDetailsBySupplierTotalsSubreport / Totals").Single();
                Assert.Equal("Central", totals["Warehouse"]);
                Assert.Equal(110m, Convert.ToDecimal(totals["Tax1Gross"]));
                Assert.Equal(100m, Convert.ToDecimal(totals["Tax1Net"]));
            }
        }

        [Fact]
        public void Production_document_prints_a_produced_line_in_its_production_unit_and_an_ingredient_in_its_stock_unit()
        {
            var production = new ProductionForEditionDTO
            {
                Warehouse = new WarehouseInListDTO { Id = 1, Name = "Obrador" },
                Lines = new[]
                {
                    new ProductionLineForEditionDTO { Product = new ProducedOrConsumedProductDTO { Name = "Magdalenas" },
                        ProductionUnit = new UnitOfMeasurementDTO { Name = "Docena", UnitToBaseFactor = 12m }, QuantityInProductionUnit = 2m, QuantityInStockUnit = 24m },
                    new ProductionLineForEditionDTO { Product = new ProducedOrConsumedProductDTO { Name = "Harina" },
                        QuantityInProductionUnit = null, QuantityInStockUnit = -3m, ParentIndex = 0 }
                }
            };

            var xlsx = new ProductionDocumentReportBuilder(LocalizeReport, false).ExportTo(ReportFileType.Excel, ProductionDocumentReport.FromProduction(production));

            using(var package = new ExcelPackage(new MemoryStream(xlsx)))
            {
                var lines = Table(package.Workbook.Worksheets.Single(), "ProductionDocumentLineReport");
                // The produced line shows its production unit and 2 dozens, not its 24 stock
                // units.
                Assert.Equal("Docena", lines[0]["ProductionUnit"]);
                Assert.Equal(2m, Convert.ToDecimal(lines[0]["QuantityInProductionUnits"]));
                // The ingredient has no production quantity, and its column shows the -3 of its
                // stock quantity.
                Assert.Equal(-3m, Convert.ToDecimal(lines[1]["QuantityInProductionUnits"]));
            }
        }

        /// <summary>
        /// Reads column 1 from the top down to the first empty cell and returns the value in column
        /// 2 of the matching row, or null if no row matches.
        /// </summary>
        private static object Parameter(ExcelWorksheet sheet, string name)
        {
            for(var row = 1; sheet.Cells[row, 1].Value != null; row++)
                if((string)sheet.Cells[row, 1].Value == name)
                    return sheet.Cells[row, 2].Value;
            return null;
        }

        /// <summary>
        /// The rows of the sheet's dataset with the given title, each by its column names.
        /// </summary>
        private static List<Dictionary<string, object>> Table(ExcelWorksheet sheet, string title)
        {
            // Finds the row whose first cell is the title, and First throws if there is none.
            var start = Enumerable.Range(1, sheet.Dimension.End.Row).First(r => (sheet.Cells[r, 1].Value as string) == title);
            // The header row is right below the title, and the columns run up to its first empty
            // cell.
            var columns = Enumerable.Range(1, sheet.Dimension.End.Column).TakeWhile(c => sheet.Cells[start + 1, c].Value != null).ToList();
            // Data rows start two below the title and stop at the first row with an empty first
            // cell, or at the sheet's last row.
            return Enumerable.Range(start + 2, sheet.Dimension.End.Row - start - 1)
                .TakeWhile(r => sheet.Cells[r, 1].Value != null)
                .Select(r => columns.ToDictionary(c => (string)sheet.Cells[start + 1, c].Value, c => sheet.Cells[r, c].Value))
                .ToList();
        }

        /// <summary>
        /// The text lines of the PDF's pages, as shown ("(text) Tj" operators, escapes undone).
        /// </summary>
        private static List<string> PdfLines(byte[] pdf)
        {
            // ISO-8859-1 maps each byte to exactly one char, so the binary parts of the PDF decode
            // without error and the text operators stay intact.
            var text = Encoding.GetEncoding("iso-8859-1").GetString(pdf);
            // Matches a parenthesised string followed by Tj, allowing backslash escapes inside it.
            // The replace then drops each escaping backslash, so "\(" becomes "(".
            return Regex.Matches(text, @"\(((?:\\.|[^\\)])*)\) Tj")
                .Cast<Match>()
                .Select(m => Regex.Replace(m.Groups[1].Value, @"\\(.)", "$1"))
                .ToList();
        }

        /// <summary>
        /// The rows of the dataset laid out under the given title, each by its column names.
        /// </summary>
        private static List<Dictionary<string, string>> Table(List<string> lines, string title)
        {
            // IndexOf takes the first line equal to the title, and a missing title fails with its
            // name in the message.
            var start = lines.IndexOf(title);
            Assert.True(start >= 0, "no dataset " + title);
            // Zip stops at the shorter of headers and values, so a short row just lacks the
            // trailing keys.
            var columns = lines[start + 1].Split(new[] { " | " }, StringSplitOptions.None);
            // Rows run up to the first empty line after the header.
            return lines.Skip(start + 2)
                .TakeWhile(l => l.Length > 0)
                .Select(l => l.Split(new[] { " | " }, StringSplitOptions.None))
                .Select(values => columns.Zip(values, (c, v) => new { c, v }).ToDictionary(x => x.c, x => x.v))
                .ToList();
        }
    }
}
