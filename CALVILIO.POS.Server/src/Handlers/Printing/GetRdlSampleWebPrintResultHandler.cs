/*
 * Produces a downloadable web print result for an RDL template under edition, rendered against a
 * sample invoice and named after the template with a .pdf extension. All the work runs inside a
 * transaction that is rolled back. The document print data factory builds the invoice data, the
 * template turns it into a one-copy print job, and the web print result factory converts that job.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System.IO;
using System.Linq;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetRdlSampleWebPrintResultHandler : AbstractMessageHandler<GetRdlSampleWebPrintResultRequest>
    {
        private readonly ITicketPrintJobExecutor executor;
        private readonly IMapper<RdlTemplateForEditionDTO, RdlTemplate> mapper;
        private readonly IDocumentPrintDataFactory dataFactory;
        private readonly IWebPrintResultFactory resultFactory;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public GetRdlSampleWebPrintResultHandler(ITicketPrintJobExecutor executor, IMapper<RdlTemplateForEditionDTO, RdlTemplate> mapper, IDocumentPrintDataFactory dataFactory,
            IWebPrintResultFactory resultFactory, IObjectPersister<ServerSettings> settingsStore)
        {
            this.executor = executor;
            this.mapper = mapper;
            this.dataFactory = dataFactory;
            this.resultFactory = resultFactory;
            this.settingsStore = settingsStore;
        }

        public override AbstractMessage Handle(GetRdlSampleWebPrintResultRequest message)
        {
            using var tx = UnitOfWork.Current.BeginTransaction();

            RdlTemplate template = mapper.Map(message.Template);

            // The settings are loaded once and used only for the TicketBAI flag of the sample
            // invoice.
            ServerSettings settings = settingsStore.Load();
            // Single below requires the factory to return exactly one print data item. With zero
            // items or more than one, it throws.
            var printData = dataFactory.CreateFor(SampleDocuments.CreateInvoice(settings.EnableTicketBAIModule), template, false, true);
            var printJob = template.CreatePrintJob("IGNORED", printData.Single(), 1, executor);
            // Path.ChangeExtension replaces or adds the extension. For example, "Ticket.rdl"
            // becomes "Ticket.pdf", and "Invoice A4" becomes "Invoice A4.pdf".
            WebPrintResultDTO result = resultFactory.Create(printJob, Path.ChangeExtension(template.Description, ".pdf"));

            // The rollback comes after the result is built, so work done in the transaction is
            // discarded only once the result exists.
            tx.Rollback();

            return new GetRdlSampleWebPrintResultResponse() { Result = result };
        }
    }
}
