/*
 * Builds a print preview for an RDL template under edition by printing it against a sample
 * invoice, inside a transaction that is rolled back afterwards. The template DTO is mapped to a
 * domain template first. The sample invoice and the template then feed factories for TicketBAI,
 * Verifactu and QR data, and all of it goes into one InvoicePrintData. The template turns that
 * data into a one-copy print job, and the job's preview is mapped to a DTO before the rollback.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using System.Linq;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetRdlSamplePrintPreviewHandler : AbstractMessageHandler<GetRdlSamplePrintPreviewRequest>
    {
        private readonly ITicketPrintJobExecutor executor;
        private readonly IMapper<RdlTemplateForEditionDTO, RdlTemplate> templateMapper;
        private readonly IMapper<PrintPreview, Bus.Printing.DTOs.PrintPreviewDTO> previewMapper;
        private readonly ITicketBAIPrintDataFactory ticketBAIPrintDataFactory;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IQrPrintDataFactory qrPrintDataFactory;
        private readonly IVerifactuPrintDataFactory verifactuPrintDataFactory;

        public GetRdlSamplePrintPreviewHandler(ITicketPrintJobExecutor executor,
            IMapper<RdlTemplateForEditionDTO, RdlTemplate> templateMapper,
            IMapper<PrintPreview, Bus.Printing.DTOs.PrintPreviewDTO> previewMapper,
            ITicketBAIPrintDataFactory ticketBAIPrintDataFactory, IObjectPersister<ServerSettings> settingsStore,
            IQrPrintDataFactory qrPrintDataFactory, IVerifactuPrintDataFactory verifactuPrintDataFactory)
        {
            this.executor = executor;
            this.previewMapper = previewMapper;
            this.ticketBAIPrintDataFactory = ticketBAIPrintDataFactory;
            this.settingsStore = settingsStore;
            this.qrPrintDataFactory = qrPrintDataFactory;
            this.verifactuPrintDataFactory = verifactuPrintDataFactory;
            this.templateMapper = templateMapper;
        }

        public override AbstractMessage Handle(GetRdlSamplePrintPreviewRequest message)
        {
            // This handler opens its own transaction and rolls it back at the end, so work done
            // while building the sample is not kept.
            using var tx = UnitOfWork.Current.BeginTransaction();

            RdlTemplate template = templateMapper.Map(message.Template);

            // The EnableTicketBAIModule server setting decides how the sample invoice is built.
            Invoice sampleInvoice = SampleDocuments.CreateInvoice(settingsStore.Load().EnableTicketBAIModule);
            var ticketBAIData = ticketBAIPrintDataFactory.CreateFor(sampleInvoice, template);
            var veriData = verifactuPrintDataFactory.CreateFor(sampleInvoice, template);
            var qrPrintData = qrPrintDataFactory.CreateForStandardInvoice(sampleInvoice, template);
            // This QR is built from the first invoice item's TicketGlobalId. First throws if the
            // sample invoice has no items.
            var qrTBAIPrintData = qrPrintDataFactory.CreateForGlobalId(sampleInvoice.Items.First().TicketGlobalId);
            // Apart from the invoice, the template and the factory outputs, every argument is
            // fixed: empty collections, a function returning 0 for any input, one returning "", an
            // empty string and an empty sales order Maybe.
            var printData = new InvoicePrintData(sampleInvoice, template, false, [], false, c =>0, c => "", "", ticketBAIData, Enumerable.Empty<Domain.Catalogue.SaleFormatPrintDetail>(), Maybe<Domain.Ordering.SalesOrder>.Empty, qrPrintData, veriData, qrTBAIPrintData, true);
            // The job is created for one copy, with an empty string as its first argument, and
            // only its preview is taken.
            PrintPreview preview = template.CreatePrintJob(string.Empty, printData, 1, executor).GetPrintPreview();

            var response = new GetRdlSamplePrintPreviewResponse();
            // The preview is mapped while the transaction is still open, before the rollback
            // below.
            response.Preview = previewMapper.Map(preview);
            tx.Rollback();

            return response;
        }
    }
}
