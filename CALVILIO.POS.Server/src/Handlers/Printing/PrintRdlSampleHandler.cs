/*
 * Prints a sample invoice with a template taken from the editor request rather than from storage.
 * Handle opens its own transaction on the current unit of work and maps the DTO to an RdlTemplate.
 * It builds print data for a sample invoice whose TicketBAI flag follows the stored server
 * settings, and prints it on the named printer. It then rolls the transaction back before
 * replying.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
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
    public class PrintRdlSampleHandler : AbstractMessageHandler<PrintRdlSampleRequest>
    {
        private readonly ITicketPrintJobExecutor executor;
        /// <summary>
        /// Turns the edited template DTO into a domain RdlTemplate, which is then cast to
        /// PrintTemplate for the data factory.
        /// </summary>
        private readonly IMapper<RdlTemplateForEditionDTO, RdlTemplate> mapper;
        private readonly IDocumentPrintDataFactory dataFactory;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public PrintRdlSampleHandler(ITicketPrintJobExecutor executor,
            IMapper<RdlTemplateForEditionDTO, RdlTemplate> mapper, IDocumentPrintDataFactory dataFactory,
            IObjectPersister<ServerSettings> settingsStore)
            : base()
        {
            this.executor = executor;
            this.dataFactory = dataFactory;
            this.settingsStore = settingsStore;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(PrintRdlSampleRequest message)
        {
            // This handler manages the transaction itself rather than deriving from the
            // auto-commit base, so that the request can end in a rollback.
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                RdlTemplate template = mapper.Map(message.Template);

                // Settings are loaded on every request, so a change to EnableTicketBAIModule
                // affects the next sample printed.
                ServerSettings settings = settingsStore.Load();

                var documentData = dataFactory.CreateFor(SampleDocuments.CreateInvoice(settings.EnableTicketBAIModule),
                                                (PrintTemplate)template, false, true);

                // Single() requires the data factory to return exactly one item for the sample
                // invoice and throws otherwise, before anything is printed.
                template.CreatePrintJob(message.PrinterName, documentData.Single(), 1, executor).Print();

                transaction.Rollback();            //para que no se guarde el template

                return new PrintRdlSampleResponse();
            }
        }
    }
}
