/*
 * Builds a downloadable web print result for an ESC/POS template that is still being edited. It
 * does this by printing a sample invoice through the regular document print data factory. The
 * template DTO is mapped and server settings are loaded. Print data for the sample invoice is
 * created, and a print job is made and handed to the web print result factory. Every step runs
 * inside a transaction that is rolled back once the result DTO exists.
 */
using System.Linq;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetEscPosSampleWebPrintResultHandler : AbstractMessageHandler<GetEscPosSampleWebPrintResultRequest>
    {
        private readonly ITicketPrintJobExecutor executor;
        private readonly IMapper<EscPosTemplateForEditionDTO, Domain.Printing.EscPos.EscPosTemplate> mapper;
        private readonly IDocumentPrintDataFactory dataFactory;
        private readonly IWebPrintResultFactory resultFactory;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public GetEscPosSampleWebPrintResultHandler(ITicketPrintJobExecutor executor, IMapper<EscPosTemplateForEditionDTO, Domain.Printing.EscPos.EscPosTemplate> mapper, IDocumentPrintDataFactory dataFactory, IWebPrintResultFactory resultFactory,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.executor = executor;
            this.mapper = mapper;
            this.dataFactory = dataFactory;
            this.resultFactory = resultFactory;
            this.settingsStore = settingsStore;
        }

        public override AbstractMessage Handle(GetEscPosSampleWebPrintResultRequest message)
        {
            WebPrintResultDTO result;

            // The transaction is always rolled back at the end of the block. Whatever the sample
            // invoice creation or the factories change is not kept.
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var template = mapper.Map(message.Template);

                var settings = settingsStore.Load();
                // The TicketBAI module setting decides how the sample invoice is created. The two
                // false flags are passed unchanged to the data factory.
                var data = dataFactory.CreateFor(SampleDocuments.CreateInvoice(settings.EnableTicketBAIModule), template, false, false);
                // Single throws InvalidOperationException unless the factory returns exactly one
                // print data item for the sample invoice. Zero items and two or more items both
                // fail.
                var job = template.CreatePrintJob("IGNORED", data.Single(), 1, executor);
                // The template's description is passed to the result factory next to the job. The
                // result is created before the rollback.
                result = resultFactory.Create(job, template.Description);

                tx.Rollback();
            }

            return new GetEscPosSampleWebPrintResultResponse {Result = result};
        }
    }
}
