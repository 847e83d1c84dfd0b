/*
 * Builds a plain-text product export for scale counters and writes it to Products.txt in the given
 * folder, one line per record. CreateAllDataFiles first collects records for each counter through
 * the provider into a DibalScaleSystemDataFile, then writes them out. A single
 * SummaryGeneratorBuilder is shared across the whole run: it records the start, each counter's
 * counts and invalid formats, completion, and any write failure. CreateBarcodesFile does nothing
 * in this exporter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using log4net;

namespace CALVILIO.POS.Server.ScaleSystem.Impl {
    public class DibalScaleSystemDataExporter : IScaleSystemDataExporter {
        /// <summary>
        /// Fixed output name, so every export replaces the previous file in the same folder.
        /// </summary>
        private const string DFS_FILE = "Products.txt";

        private readonly IScaleSystemDataProvider provider;
        private readonly ILog log;

        public DibalScaleSystemDataExporter(IScaleSystemDataProvider provider, ILog log) {
            this.provider = provider;
            this.log = log;
        }

        /// <summary>
        /// Generation marks the summary as started and completed before Export runs, so a write
        /// failure is added to an already completed summary; Generate is called last so it sees
        /// that failure.
        /// </summary>
        public ScaleExportSummary CreateAllDataFiles(IEnumerable<ScaleCounter> counters, string folder) {
            var summaryBuilder = new SummaryGeneratorBuilder();
            var file = this.GenerateSaleFormatsFileToExport(counters, summaryBuilder);
            this.Export(folder, file, summaryBuilder);
            return summaryBuilder.Generate();
        }

        public void CreateBarcodesFile(IEnumerable<ScaleCounter> counters, string folder) {
        }

        /// <summary>
        /// Exceptions are logged and handed to the summary rather than rethrown, so the caller
        /// always gets a summary back. FileMode.Create truncates any existing file, and
        /// FileShare.None blocks other readers while it is being written.
        /// </summary>
        private void Export(string folder, DibalScaleSystemDataFile file, SummaryGeneratorBuilder summaryBuilder) {
            try {
                var path = Path.Combine(folder, DFS_FILE);
                using (var f = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                using (var stream = new StreamWriter(f, Encoding.UTF8)) {
                    foreach (var format in file.SaleFormats) {
                        stream.WriteLine(format.GetFileContent());
                    }

                    // Logged inside the using block, before the writer is disposed and flushed;
                    // Count() walks SaleFormats a second time.
                    this.log.InfoFormat("Generado fichero {0} con {1} productos", DFS_FILE, file.SaleFormats.Count());
                }

                file.GetFileContent();
            }
            catch (Exception ex) {
                this.log.Error("No se generó correctamente el envio de datos a la balanza", ex);
                summaryBuilder.ProcessFailed(ex.Message);
            }
        }

        public DibalScaleSystemDataFile GenerateSaleFormatsFileToExport(IEnumerable<ScaleCounter> counters, SummaryGeneratorBuilder summaryBuilder) {
            var file = new DibalScaleSystemDataFile();
            summaryBuilder.ProcessStarted();
            foreach (var counter in counters) {
                this.AddFormats(counter, file, summaryBuilder);
            }

            summaryBuilder.ProcessCompleted();
            return file;
        }

        private void AddFormats(ScaleCounter counter, DibalScaleSystemDataFile file, SummaryGeneratorBuilder summary) {
            IEnumerable<InvalidFormatForScaleCounter> invalid;
            // ToArray enumerates the provider result once and gives Length for the summary; the
            // invalid list is filled through the out parameter by the same call.
            var formats = provider.GetSaleFormatsFor(counter, out invalid).ToArray();
            // Data sheet texts are requested only for formats not reported as invalid;
            // GetProductRecords reads this dictionary by product id.
            var dataSheetTexts = provider.GetProductDataSheetText(formats.Except(invalid.Select(x => x.Format)));
            // Obtenemos los registros que hay que exportar a la balanza
            this.GetProductRecords(counter, formats, dataSheetTexts).Each(file.Add);
            // The reported count is the full format count, including formats that are also listed
            // as invalid.
            summary.ScaleCounterGenerated(counter, formats.Length, invalid);
        }

        /// <summary>
        /// Records are built lazily by Select and only materialised when AddFormats iterates them
        /// with Each. The key is the table of the counter key bound to the format, or empty when
        /// there is none. The barcode keeps the first 12 characters: a 13-character "8412345678905"
        /// becomes "841234567890", and anything shorter than 12 becomes empty. LabelLines must hold
        /// at least five entries.
        /// </summary>
        private IEnumerable<DibalScaleSystemSaleFormatRecord> GetProductRecords(ScaleCounter counter, IEnumerable<SaleFormat> saleFormats, IDictionary<int, string> dataSheetText) {
            var priceList = counter.PriceList;
            return saleFormats.Select((s, i) => {
                var labelLines = s.Product.As<Product>().LabelLines;
                // SingleOrDefault throws if more than one key of the counter points at this sale
                // format.
                var sale = counter.Keys.SingleOrDefault(x => x.SaleFormat.Id == s.Id);
                // The section is matched by the product's family, and it throws if two sections
                // share that family.
                var section = counter.Sections.SingleOrDefault(x => x.Family.Id == s.Product.Family.Id);
                return new DibalScaleSystemSaleFormatRecord {
                    PLU = s.Product.PriceLookUpCode,
                    Key = sale != null ? sale.Table.ToString() : "",
                    // Si no hay precio asociado a la lista de precios del repositorio entonces le ponemos 0
                    Price = priceList.HasPrice(s.Id, SaleFormatRole.Main) ? priceList.GetPrice(s.Id, SaleFormatRole.Main) : 0,
                    Name = s.Name,
                    SectionId = section != null ? section.Section : "",
                    IsSoldByWeight = s.Product.IsSoldByWeight,
                    Barcode = s.Product.MainBarcode.Length >= 12 ? s.Product.MainBarcode.Substring(0, 12) : string.Empty,
                    Text1 = labelLines[0],
                    Text2 = labelLines[1],
                    Text3 = labelLines[2],
                    Text4 = labelLines[3],
                    Text5 = labelLines[4],
                    TextG = dataSheetText[s.Product.Id]
                };
            });
        }
    }
}
