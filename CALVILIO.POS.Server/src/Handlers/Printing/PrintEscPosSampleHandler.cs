/*
 * Prints a sample receipt for an ESC/POS template that is being edited. The edited template DTO is
 * mapped to a domain template, and a sample invoice is built using the server settings. The single
 * resulting print data item is then sent to the named printer. The class derives from
 * AbstractMessageHandler and overrides Handle itself, so that it can open a transaction and roll
 * it back. Nothing done while building the sample is committed.
 */
namespace CALVILIO.POS.Server.Handlers.Printing {
    using System.Linq;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Printing.Messages;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Printing.EscPos;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Infrastructure.Configuration;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;
    using CALVILIO.Stack.Persistence;

    public class PrintEscPosSampleHandler : AbstractMessageHandler<PrintEscPosSampleRequest> {
        private readonly ITicketPrintJobExecutor executor;
        private readonly IMapper<Bus.SystemManagement.DTOs.EscPosTemplateForEditionDTO, EscPosTemplate> mapper;
        private readonly IDocumentPrintDataFactory dataFactory;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public PrintEscPosSampleHandler(ITicketPrintJobExecutor executor, 
                                        IMapper<Bus.SystemManagement.DTOs.EscPosTemplateForEditionDTO, EscPosTemplate> mapper,
                                        IDocumentPrintDataFactory dataFactory,                                         
                                        IObjectPersister<ServerSettings> settingsStore) {
            this.executor = executor;
            this.dataFactory = dataFactory;
            this.settingsStore = settingsStore;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(PrintEscPosSampleRequest message) {
             // The using block disposes the transaction on every exit path, including when
             // mapping, data creation or printing throws.
             using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction()) {
                var template = this.mapper.Map(message.Template);
                var settingsCfg = this.settingsStore.Load();
                
                // The sample invoice includes TicketBAI content only when that module is enabled
                // in the loaded settings. The two boolean flags are fixed values for this sample.
                var datas = dataFactory.CreateFor(SampleDocuments.CreateInvoice(settingsCfg.EnableTicketBAIModule), template, false, true);

                // Single() requires the factory to return exactly one print data item for the
                // sample invoice. Zero items or more than one throws before anything is printed.
                template.CreatePrintJob(message.PrinterName, datas.Single(), 1, this.executor).Print();
                // Rollback is reached only after Print() returns. On an exception the transaction
                // is left to the using block's disposal.
                tx.Rollback();
                return new PrintEscPosSampleResponse();
             }
        }
    }
}
