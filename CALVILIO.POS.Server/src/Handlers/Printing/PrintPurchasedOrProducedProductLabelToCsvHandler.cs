/*
 * Builds CSV label text for purchased or produced products; nothing is sent to a printer. Process
 * turns each requested label DTO into print data through the label factory, using the main price
 * list and an optional alternative one. It then registers one audit event that names the products.
 * Finally it asks the formatter for a header and one formatted line per print data item. The print
 * data list is fully built before the audit and formatting steps, and the response carries only
 * text.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    /// <summary>
    /// Handler para la impresión de etiquetas de producto comprado o fabricado(por pantalla)
    /// </summary>
    public class PrintPurchasedOrProducedProductLabelToCsvHandler : AutoCommitMessageHandler<
        PrintPurchasedOrProducedProductLabelsToCsvRequest>
    {
        /// <summary>
        /// Expands each label DTO into the print data items that become CSV lines.
        /// </summary>
        private readonly ILabelPrintDataFactory factory;
        private readonly IAuditEventDAO auditory;
        /// <summary>
        /// Supplies both the CSV header and the text of each line.
        /// </summary>
        private readonly ILabelToCsvFormatter formatter;

        public PrintPurchasedOrProducedProductLabelToCsvHandler(ILabelPrintDataFactory factory,
                                                                IAuditEventDAO auditory,
                                                                ILabelToCsvFormatter formatter)
        {
            this.factory = factory;
            this.auditory = auditory;
            this.formatter = formatter;
        }

        protected override AbstractMessage Process(PrintPurchasedOrProducedProductLabelsToCsvRequest request)
        {
            // A null AlternativePriceListId becomes Maybe<int>.Empty; otherwise its value is
            // passed to the factory as a present Maybe.
            IEnumerable<LabelPrintData> labelsData = CreateLabels(request.Labels, request.PriceListId,
                                                                  request.AlternativePriceListId != null
                                                                      ? request.AlternativePriceListId.Value
                                                                      : Maybe<int>.Empty);

            // The audit details join the requested product names with commas, so labels for
            // "Bread" and "Milk" give "Bread,Milk". An empty request still logs an event, with
            // empty details.
            auditory.Register(
                Audit.Event(AuditEventType.CsvLabel_Print, request)
                    .Text(Msg.MSG_CSV_PURCHASED_PRODUCT_LABELS_PRINTED)
                    .Details(Msg.MSG_CSV_PURCHASED_PRODUCTS_PRINTED,
                             string.Join(",", request.Labels.Select(x => { return x.ProductName; }).ToArray())));

            // Lines has one entry per LabelPrintData rather than per requested label, since one
            // label DTO can expand into several print data items.
            return new PrintPurchasedOrProducedProductLabelsToCsvResponse()
            {
                Format = new POS.Bus.Printing.DTOs.CsvLabelsFormatDTO() { Header = formatter.GetFormattedCsvHeader(), Lines = labelsData.Select(x => { return formatter.GetFormattedCsvLine(x); }).ToArray() }
            };
        }

        private IEnumerable<LabelPrintData> CreateLabels(IEnumerable<POS.Bus.Printing.DTOs.PurchasedOrProducedProductLabelDTO> labels, int priceListId, Maybe<int> alternativePriceListId)
        {
            // SelectMany flattens the items returned for every label. ToList materializes them, so
            // the factory runs once here and not again each time the result is enumerated.
            return labels.SelectMany(label => factory.CreateFromPurchasedOrProducedProductLabel(label, priceListId,
                                                                                                alternativePriceListId)).
                        ToList();
        }
    }
}
