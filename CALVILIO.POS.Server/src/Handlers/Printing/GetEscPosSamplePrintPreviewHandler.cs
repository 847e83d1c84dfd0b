/*
 * Renders a sample ESC/POS preview for a template that is still being edited, without needing a
 * real sale. The edited template DTO is mapped to a domain template, and a sample invoice is
 * created. The TicketBAI, Verifactu and QR print data factories then derive their data from that
 * invoice and template. These pieces are combined into InvoicePrintData, which drives a print job
 * whose preview is returned. All of this runs inside a transaction that is rolled back, and the
 * preview is mapped to a DTO only after the transaction has ended.
 */
using System.Linq;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetEscPosSamplePrintPreviewHandler : AbstractMessageHandler<GetEscPosSamplePrintPreviewRequest>
    {
        private readonly ITicketPrintJobExecutor executor;
        /// <summary>
        /// Converts the template DTO sent by the editor into the domain template that builds the
        /// print job. The request's template is used instead of a stored one.
        /// </summary>
        private readonly IMapper<EscPosTemplateForEditionDTO, Domain.Printing.EscPos.EscPosTemplate> templateMapper;
        private readonly IMapper<PrintPreview, Bus.Printing.DTOs.PrintPreviewDTO> previewMapper;
        private readonly ITicketBAIPrintDataFactory ticketBAIPrintDataFactory;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IQrPrintDataFactory qrPrintDataFactory;
        private readonly IVerifactuPrintDataFactory verifactuPrintDataFactory;

        public GetEscPosSamplePrintPreviewHandler(ITicketPrintJobExecutor executor, IMapper<EscPosTemplateForEditionDTO, Domain.Printing.EscPos.EscPosTemplate> templateMapper, IMapper<PrintPreview, Bus.Printing.DTOs.PrintPreviewDTO> previewMapper, ITicketBAIPrintDataFactory ticketBAIPrintDataFactory,
            IObjectPersister<ServerSettings> settingsStore, IQrPrintDataFactory qrPrintDataFactory, IVerifactuPrintDataFactory verifactuPrintDataFactory)
        {
            this.executor = executor;
            this.previewMapper = previewMapper;
            this.ticketBAIPrintDataFactory = ticketBAIPrintDataFactory;
            this.settingsStore = settingsStore;
            this.qrPrintDataFactory = qrPrintDataFactory;
            this.verifactuPrintDataFactory = verifactuPrintDataFactory;
            this.templateMapper = templateMapper;
        }

        public override AbstractMessage Handle(GetEscPosSamplePrintPreviewRequest message)
        {
            Domain.Printing.EscPos.EscPosTemplate printTemplate;
            PrintPreview preview;

            // Any changes made inside this transaction are discarded by the Rollback below.
            // Nothing created for the sample preview is kept.
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                printTemplate = templateMapper.Map(message.Template);

                // The server setting EnableTicketBAIModule is read on every request and passed to
                // the sample invoice factory. A change to the setting therefore affects the next
                // preview.
                var invoice = SampleDocuments.CreateInvoice(settingsStore.Load().EnableTicketBAIModule);
                var bai = ticketBAIPrintDataFactory.CreateFor(invoice, printTemplate);
                var verifactu = verifactuPrintDataFactory.CreateFor(invoice, printTemplate);
                var byInvoice = qrPrintDataFactory.CreateForStandardInvoice(invoice, printTemplate);
                // First throws InvalidOperationException if the sample invoice has no items. The
                // QR data for the global id comes from the first item's TicketGlobalId.
                var byTicketGlobalId = qrPrintDataFactory.CreateForGlobalId(invoice.Items.First().TicketGlobalId);

                // Only the sample invoice, the edited template and the four factory results vary
                // here. The remaining arguments are constant: fixed booleans, empty sequences,
                // Maybe.Empty, an empty string, and lambdas that always return 0 or an empty
                // string.
                var data = new InvoicePrintData(invoice, printTemplate, false, new MajorGroupInTicketPrintData[0],
                    false, l => 0, o => "", "", bai, Enumerable.Empty<SaleFormatPrintDetail>(), Maybe<SalesOrder>.Empty, byInvoice, verifactu, byTicketGlobalId, true);

                var job = printTemplate.CreatePrintJob(string.Empty, data, 1, executor);
                // The preview is taken before the rollback, while everything the job depends on
                // still exists inside the transaction.
                preview = job.GetPrintPreview();

                tx.Rollback();
            }

            var response = new GetEscPosSamplePrintPreviewResponse();
            // Mapping happens after the using block has disposed the transaction, so it works only
            // on the preview object already built.
            response.Preview = previewMapper.Map(preview);
            return response;
        }
    }
}
