/*
 * Renders a preview of a stored custom print template, filled with sample invoice data. The
 * template is fetched by id. Server settings are then loaded to decide how the sample invoice is
 * built for the TicketBAI module. The print data factory turns that sample into print data for the
 * template, and the template creates one print job whose preview is mapped to a single DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetStoredSamplePrintPreviewHandler : AutoCommitMessageHandler<GetStoredSamplePrintPreviewRequest>
    {
        readonly IDocumentPrintDataFactory printDataFactory;
        readonly IPrintTemplateRepository templateRepository;
        readonly ITicketPrintJobExecutor executor;
        readonly IMapper<PrintPreview, PrintPreviewDTO> mapper;
        readonly IObjectPersister<ServerSettings> settingsStore;

        public GetStoredSamplePrintPreviewHandler(
            IPrintTemplateRepository templateRepository,
            ITicketPrintJobExecutor executor,
            IMapper<PrintPreview, PrintPreviewDTO> mapper,
            IDocumentPrintDataFactory printDataFactory,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.executor = executor;
            this.printDataFactory = printDataFactory;
            this.settingsStore = settingsStore;
            this.mapper = mapper;
            this.templateRepository = templateRepository;
        }

        protected override AbstractMessage Process(GetStoredSamplePrintPreviewRequest message)
        {
            var template = templateRepository.FindById(message.CustomTemplateId);

            // Settings are loaded on every request, so a changed EnableTicketBAIModule flag
            // affects the very next sample.
            var serverSettings = settingsStore.Load();

            var datas = printDataFactory.CreateFor(
                SampleDocuments.CreateInvoice(serverSettings.EnableTicketBAIModule),
                template, false, true);

            // Single requires the factory to produce exactly one print data item. Zero items or
            // several items make it throw InvalidOperationException.
            var preview = template.CreatePrintJob(string.Empty, datas.Single(), 1, executor).GetPrintPreview();

            return new GetStoredSamplePrintPreviewResponse
            {
                Preview = mapper.Map(preview)
            };
        }
    }
}
