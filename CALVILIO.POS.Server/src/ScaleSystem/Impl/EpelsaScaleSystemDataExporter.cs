/*
 * Builds an Epelsa Global.dat file in the given folder. For each counter it holds sale-format
 * records, description records and one key record per key position, followed by a barcode-format
 * record. CreateAllDataFiles fills the file while updating a SummaryGeneratorBuilder and writes it
 * in code page 1252. CreateBarcodesFile writes the same file name containing only the barcode
 * format, in code page 858, replacing any full export there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Server.ScaleSystem.Impl;

namespace CALVILIO.POS.Server.ScaleSystem.Impl {
    public class EpelsaScaleSystemDataExporter : IScaleSystemDataExporter {
        private readonly IScaleSystemDataProvider provider;

        public EpelsaScaleSystemDataExporter(IScaleSystemDataProvider provider) {
            this.provider = provider;
        }

        public ScaleExportSummary CreateAllDataFiles(IEnumerable<ScaleCounter> counters, string folder) {
            var summaryBuilder = new SummaryGeneratorBuilder();
            var file = this.GenerateGlobalFileToExport(counters, folder, summaryBuilder);
            // WriteAllText overwrites the file. Write errors are not caught here and propagate to
            // the caller.
            File.WriteAllText(file.FullFileName, file.GetFileContent(), Encoding.GetEncoding(1252));
            return summaryBuilder.Generate();
        }

        public EpelsaScaleSystemDataFile GenerateGlobalFileToExport(IEnumerable<ScaleCounter> counters, string filePath, SummaryGeneratorBuilder summaryBuilder) {
            var file = new EpelsaScaleSystemDataFile(this.GetFileName(filePath));
            summaryBuilder.ProcessStarted();
            foreach (var counter in counters) {
                this.AddSaleFormatsAndKeys(counter, file, summaryBuilder);
            }

            // Set once after all counters have been added, independent of how many counters there
            // were.
            file.BarcodeFormat = this.GetBarcodeFormat();
            summaryBuilder.ProcessCompleted();
            return file;
        }

        private string GetFileName(string filePath) {
            return Path.Combine(filePath, "Global.dat");
        }

        public void CreateBarcodesFile(IEnumerable<ScaleCounter> counters, string folder) {
            var file = this.GenerateBarcodeFileToExport(folder);
            // This uses a different code page from CreateAllDataFiles, though the target file name
            // is the same.
            File.WriteAllText(file.FullFileName, file.GetFileContent(), Encoding.GetEncoding(858));
        }

        public EpelsaScaleSystemDataFile GenerateBarcodeFileToExport(string filePath) {
            return new EpelsaScaleSystemDataFile(this.GetFileName(filePath)) {
                BarcodeFormat = this.GetBarcodeFormat()
            };
        }

        /// <summary>
        /// Recupera todos los productos de la balanza y genera
        /// los siguientes registros:
        /// - Registros de formatos
        /// - Registros de descripción del producto
        /// - Registros de teclas de la balanza
        /// </summary>
        private void AddSaleFormatsAndKeys(ScaleCounter counter, EpelsaScaleSystemDataFile file, SummaryGeneratorBuilder summary) {
            IEnumerable<InvalidFormatForScaleCounter> invalid;
            // Every returned format is exported below, including any also listed as invalid; the
            // summary count includes them too.
            var formats = this.provider.GetSaleFormatsFor(counter, out invalid).ToArray();

            // Generamos los registros de formatos de venta
            formats.Each(p => file.Add(this.GetSaleFormatRecord(counter, p)));

            // Generamos los registros de descripción de producto
            formats.Each(p => file.Add(this.GetDescriptionRecord(p)));

            // Sale-format, description and key records are all linked by sale format Id: the
            // records' Id and ProductId fields both take SaleFormat.Id.
            this.AddKeyRecords(counter, file);

            summary.ScaleCounterGenerated(counter, formats.Count(), invalid);
        }

        /// <summary>
        /// Generamos un registro de la tabla key por cada tecla de la balanza,
        /// marcado como borrado si la tecla no tiene formato de venta
        /// </summary>
        private void AddKeyRecords(ScaleCounter counter, EpelsaScaleSystemDataFile file) {
            // Emits tables × rows × columns records, for example 2 × 4 × 5 = 40. Keys without a
            // sale format are still emitted, marked Deleted and with ProductId 0. KeyCode depends
            // only on row and column, so TableCode distinguishes keys across tables.
            for (int table = 0; table < counter.KeyTables; table++) {
                for (int row = 0; row < counter.KeyTableRows; row++) {
                    for (int column = 0; column < counter.KeyTableColumns; column++) {
                        var sale = counter.GetKeyAt(table, row, column);

                        file.Add(new EpelsaScaleSystemKeyRecord {
                            TableCode = table,
                            Deleted = sale == Maybe<ScaleKey>.Empty,
                            KeyCode = counter.GetKeyCode(row, column),
                            ProductId = sale.Convert(x => x.SaleFormat).Convert(x => x.Id).GetValueOr(0),
                            ScaleCounterNumber = counter.Number
                        }
                        );
                    }
                }
            }
        }

        /// <summary>
        /// These are fixed patterns, identical in both the full export and the barcode-only export.
        /// </summary>
        private EpelsaScaleSystemBarcodeRecord GetBarcodeFormat() {
            return new EpelsaScaleSystemBarcodeRecord {
                NetworkRegularCode = "2NNPPPPWWWWW",
                NetworkTotalizedCode = "2NN00000TTTT",
                LocalRegularCode = "2NNPPPPWWWWW",
                LocalTotalizedCode = "2NN000000000"
            };
        }

        /// <summary>
        /// Price falls back to 0 when the counter's price list has no Main price for the format.
        /// The barcode keeps the first 12 characters, or becomes empty when it is shorter than 12.
        /// </summary>
        private EpelsaScaleSystemSaleFormatRecord GetSaleFormatRecord(ScaleCounter scaleCounter, SaleFormat saleFormat) {
            var priceList = scaleCounter.PriceList;
            return new EpelsaScaleSystemSaleFormatRecord {
                Id = saleFormat.Id,
                Counter = scaleCounter.Number,
                IsSoldByWeight = saleFormat.Product.IsSoldByWeight,
                Name = saleFormat.Name,
                PLU = saleFormat.Product.PriceLookUpCode,
                // Si no hay precio asociado a la lista de precios de la balanza entonces le ponemos 0
                Price = priceList.HasPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.Main) ? priceList.GetPrice(saleFormat.Id, CALVILIO.POS.Common.Restaurant.SaleFormatRole.Main) : 0,
                Barcode = saleFormat.Product.MainBarcode.Length >= 12 ? saleFormat.Product.MainBarcode.Substring(0, 12) : String.Empty,
                FamilyId = saleFormat.Product.Family.Id
            };
        }

        /// <summary>
        /// LabelLines must hold at least five entries; ProductId carries the sale format Id to
        /// match the sale-format record.
        /// </summary>
        private EpelsaScaleSystemAdditionalDescriptionRecord GetDescriptionRecord(SaleFormat saleFormat) {
            var labelLines = saleFormat.Product.As<Product>().LabelLines;
            return new EpelsaScaleSystemAdditionalDescriptionRecord {
                ProductId = saleFormat.Id,
                Text1 = labelLines[0],
                Text2 = labelLines[1],
                Text3 = labelLines[2],
                Text4 = labelLines[3],
                Text5 = labelLines[4]
            };
        }
    }
}
