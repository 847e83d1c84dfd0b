/*
 * Prints a sample invoice on the requested printer using a template already stored in the
 * repository. The sample invoice follows the TicketBAI flag from the stored server settings. The
 * data factory builds its print data for that template, and the template creates and runs one
 * print job. No audit event is registered.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class PrintStoredSampleHandler : AutoCommitMessageHandler<PrintStoredSampleRequest>
    {
        private readonly IPrintTemplateRepository repository;
        private readonly ITicketPrintJobExecutor executor;
        private readonly IDocumentPrintDataFactory dataFactory;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public PrintStoredSampleHandler(IPrintTemplateRepository repository, ITicketPrintJobExecutor executor,
            IDocumentPrintDataFactory dataFactory, IObjectPersister<ServerSettings> settingsStore)
            : base()
        {
            this.repository = repository;
            this.dataFactory = dataFactory;
            this.settingsStore = settingsStore;
            this.executor = executor;
        }

        protected override AbstractMessage Process(PrintStoredSampleRequest message)
        {
            var template = repository.FindById(message.CustomTemplateId);

            // Settings are loaded on each request, so a change to EnableTicketBAIModule shows up
            // in the next sample.
            ServerSettings settings = settingsStore.Load();

            var documentData = dataFactory.CreateFor(SampleDocuments.CreateInvoice(settings.EnableTicketBAIModule), template, false, false);
            // Single() throws unless the data factory yields exactly one item for the sample
            // invoice, and in that case nothing is printed.
            template.CreatePrintJob(message.PrinterName, documentData.Single(), 1, executor).Print();

            return new PrintStoredSampleResponse();
        }
    }
}
