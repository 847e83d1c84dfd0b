/*
 * Turns product label requests into CSV text instead of sending anything to a printer. Each
 * requested label is expanded into as many label print data items as its quantity, and each item
 * is formatted as one CSV line. The response carries the formatter's header plus those lines. An
 * audit event records the total label count and the requested product names.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {
    using System.Collections.Generic;
    using System.Linq;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.DTOs;
    using CALVILIO.POS.Bus.Printing.Messages;
    using static CALVILIO.POS.Common.Localization.Res;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;

    public class PrintLabelsToCsvFormatHandler : AutoCommitMessageHandler<PrintLabelsToCsvFormatRequest> {
        private readonly ILabelPrintDataFactory factory;
        private readonly ILabelToCsvFormatter formatter;
        private readonly IAuditEventDAO auditory;

        public PrintLabelsToCsvFormatHandler(ILabelPrintDataFactory factory, ILabelToCsvFormatter formatter, IAuditEventDAO auditory) {
            this.factory = factory;
            this.formatter = formatter;
            this.auditory = auditory;
        }
        
        protected override AbstractMessage Process(PrintLabelsToCsvFormatRequest request) {
            var labels = new List<LabelPrintData>();
            request.Labels
                .Each(x => {
                    // A quantity of 3 adds three entries, each from its own factory call. A
                    // quantity of zero or less adds none.
                    for(int i = 0; i < x.Quantity; i++) {
                        labels.Add(this.factory.CreateFromProductLabel(x));
                    }
                });

            // The count is the sum of the quantities, which matches the number of CSV lines. Names
            // are listed once per request entry, so a product requested in two entries appears
            // twice.
            this.auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.CsvLabel_Print, request)
                .Text(Msg.MSG_CSV_LABELS_PRINTED, request.Labels.Sum(x => x.Quantity), string.Join(", ", request.Labels.Select(x => x.ProductName).ToArray())));

            // Lines follow the expanded list, so the copies of one label are adjacent and the
            // labels keep the order of request.Labels.
            return new PrintLabelsToCsvFormatResponse {
                Format = new CsvLabelsFormatDTO { 
                        Header = this.formatter.GetFormattedCsvHeader(),
                        Lines = labels.Select(x => this.formatter.GetFormattedCsvLine(x)).ToArray()
                }
            };                
            
        }
    }
}
