/*
 * Prints a sample invoice on a chosen printer so the user can check the printer setup. PrintTest
 * picks a default template of the requested kind and builds print data for the sample invoice
 * through the data factory. It then prints one copy through the job executor, all inside a unit of
 * work and transaction that is committed only after printing. A PrintException is reported in an
 * error message box, and any other exception propagates to the caller.
 */
namespace CALVILIO.POS.Wizard.UI.Pages.Printer
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Common.Printing;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Factories;
    using CALVILIO.POS.Domain.Printing;
    using CALVILIO.POS.Domain.Printing.Data;
    using CALVILIO.POS.Domain.Printing.EscPos;
    using CALVILIO.POS.Domain.Printing.Rdl;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.Stack.Persistence;
    using CALVILIO.Windows.Forms;

    public class PrinterPagePresenter : WizardPagePresenter, IPrinterPagePresenter
    {
        private readonly IEscPosTemplateConfigurationRepository templateConfigurationRepository;

        private readonly IRdlBodyRepository rdlBodyRepository;

        private readonly ITicketPrintJobExecutor executor;

        private readonly IDocumentPrintDataFactory dataFactory;

      
        public PrinterPagePresenter(IEscPosTemplateConfigurationRepository templateConfigurationRepository, 
            IPrinterPage page,
            IMessageBoxProvider messageBox,
            ITicketPrintJobExecutor executor,
            IRdlBodyRepository rdlBodyRepository,
            IDocumentPrintDataFactory dataFactory)
            : base(page, messageBox)
        {
            this.templateConfigurationRepository = templateConfigurationRepository;
            this.dataFactory = dataFactory;
            this.rdlBodyRepository = rdlBodyRepository;
            this.executor = executor;

        }

        public void PrintTest(string printerName, PrintTemplateType printTemplateType, string languageCode)
        {
            try
            {
                using (IUnitOfWork uow = UnitOfWork.Start())
                using (IGenericTransaction transaction = uow.BeginTransaction())
                {
                    // Any template type other than EscPos is treated as RDL.
                    PrintTemplate printTemplate = printTemplateType == PrintTemplateType.EscPos
                        ? GetEscPosDefaultTemplate(languageCode)
                        : GetRdlDefaultTemplate(languageCode)as PrintTemplate;
                    IEnumerable<DocumentPrintData> printData = dataFactory.CreateFor(SampleDocuments.CreateInvoice(), printTemplate, false);

                    // Single throws unless the factory returns exactly one print data item; the
                    // third argument asks for one copy.
                    printTemplate.CreatePrintJob(printerName, printData.Single(), 1, executor).Print();

                    // Reached only if printing succeeds; on an exception the transaction is
                    // disposed without a commit.
                    transaction.Commit();
                }
            }
            catch (PrintException ex)
            {
                MessageBox.Show(Localize.Text(Res.Msg.MSG_PRINT_TEST_ERROR, ex.Message),
                                Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);

            }
            
           
        }

        /// <summary>
        /// Uses the first stored body with A4 paper. First throws InvalidOperationException when
        /// there is none, and the PrintException handler does not catch it.
        /// </summary>
        private PrintTemplate GetRdlDefaultTemplate(string languageCode)
        {
            return new RdlTemplate
            {
                Body =
                    rdlBodyRepository.FindAll().First(
                        x => x.PaperType == RdlPaperType.A4),
                Name = Localize.Text(Res.Cfg.PRINTER_PAGE_SAMPLE_TEMPLATE_NAME),
                LanguageCode = languageCode
            };
        }

        private PrintTemplate GetEscPosDefaultTemplate(string languageCode)
        {
            EscPosTemplate template = DefaultPrintTemplates.CreateDefaultEscPosTemplate(languageCode);
            // Swaps the default template's configuration for the stored one with the same id, so
            // the test prints with the repository's configuration.
            template.Configuration = templateConfigurationRepository.FindById(template.Configuration.Id);
            return template;
        }

      
    }
}
