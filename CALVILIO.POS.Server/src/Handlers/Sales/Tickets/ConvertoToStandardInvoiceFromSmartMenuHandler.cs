/*
 * Converts the basic invoice behind a ticket to a standard one on a smart-menu request and, when
 * the customer gave an email, mails the invoice as a PDF. The ticket's global id leads to its
 * basic invoice, which is first checked for convertibility; a refusal comes back as an
 * unsuccessful response instead of an exception. The customer data is passed to the customer
 * update service with the invoice's POS, that customer feeds the conversion params, and the
 * invoice service performs the conversion. Sending renders the workplace's download template to
 * PDF, mails it in the background and records an audit event.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class ConvertoToStandardInvoiceFromSmartMenuHandler : AutoCommitMessageHandler<ConvertToStandardInvoiceFromSmartMenuRequest>
{
    private readonly ICreateDocumentParamsFactory paramsFactory;
    private readonly IInvoiceService invoiceService;
    private readonly IInvoiceRepository invoiceRepository;
    private readonly ITicketRepository ticketRepository;
    private readonly IUpdateCustomerFromSmartMenuService updateCustomerFromSmartMenuService;
    private readonly IPrintTemplateRepository templateRepository;
    private readonly IPrintJobBatchFactory batchFactory;
    private readonly IAuditEventDAO auditory;
    private readonly ICompanyRepository companyRepository;
    private readonly ILog log;
    private readonly IWorkplaceEmailSettingsRepository emailSettingsRepository;

    public ConvertoToStandardInvoiceFromSmartMenuHandler(ICreateDocumentParamsFactory paramsFactory,
        IInvoiceService invoiceService,
        IInvoiceRepository invoiceRepository,
        ITicketRepository ticketRepository,
        IUpdateCustomerFromSmartMenuService updateCustomerFromSmartMenuService,
        IPrintTemplateRepository templateRepository,
        IPrintJobBatchFactory batchFactory,
        IAuditEventDAO auditory,
        ILog log,
        ICompanyRepository companyRepository,
        IWorkplaceEmailSettingsRepository emailSettingsRepository)
    {
        this.paramsFactory = paramsFactory;
        this.invoiceService = invoiceService;
        this.invoiceRepository = invoiceRepository;
        this.ticketRepository = ticketRepository;
        this.updateCustomerFromSmartMenuService = updateCustomerFromSmartMenuService;
        this.templateRepository = templateRepository;
        this.batchFactory = batchFactory;
        this.auditory = auditory;
        this.log = log;
        this.companyRepository = companyRepository;
        this.emailSettingsRepository = emailSettingsRepository;
    }

    protected override AbstractMessage Process(ConvertToStandardInvoiceFromSmartMenuRequest request)
    {
        // The ticket is looked up read-only by its global id only to get its internal id, which is
        // what the invoice repository searches by.
        var basicInvoice = invoiceRepository.FindByTicketId(ticketRepository.GetForReadOnly(request.TicketGlobalId).Id);
        var (canConvert, convertErrorMessage) = basicInvoice.CanConvertToStandard(invoiceRepository);
        if (!canConvert)
        {
            return new ConvertToStandardInvoiceFromSmartMenuResponse { ErrorMessage = convertErrorMessage, Success = false };
        }
        // The customer sent by the smart menu is passed on with the invoice's POS id, and the
        // mapped customer returned here is what the conversion params use.
        var mappedCustomer = updateCustomerFromSmartMenuService.UpdateFromInvoice(new UpdateCustomerFromInvoiceParams(request.Customer,
            basicInvoice.Pos.Id));

        ConvertToStandardParams receiveParams = paramsFactory.ConvertToStandardParamsFromSmartmenu(basicInvoice, mappedCustomer);

        var invoice = invoiceService.ConvertToStandard(request.Sender, basicInvoice.Id, receiveParams);

        // Mailing is skipped when the customer gave no email; an empty string counts as none.
        if (!string.IsNullOrEmpty(request.Customer.Email))
        {
            SendInvoice(invoice, request);
        }

        // A single-ticket invoice reports its one ticket's global id, and Single throws when there
        // is not exactly one. Otherwise the items are delivery notes and the last note's ticket id
        // is reported; for example, with three notes the third note's id is used.
        return new ConvertToStandardInvoiceFromSmartMenuResponse
        {
            Success = true,
            TicketGlobalId = invoice.ContentType == InvoiceContentType.SingleTicket
                ? invoice.Items.Cast<Ticket>()
                    .Single().GlobalId
                : invoice.Items.Cast<DeliveryNote>().Last().TicketGlobalId
        };
    }

    private void SendInvoice(Invoice invoice, ConvertToStandardInvoiceFromSmartMenuRequest request)
    {
        Workplace workplace = invoice.Pos.Workplace;
        // A workplace without an email account leaves the invoice unsent and registers no audit
        // event.
        if (workplace.EmailAccount.Equals(EmailAccount.Null))
        {
            return;
        }

        WorkplaceEmailSettings emailSettings = emailSettingsRepository.FindByWorkplace(workplace);

        // The download template id must be configured; Check.Require guards the .Value read below.
        Check.Require(workplace.SmartMenuPaymentSettings.DownloadInvoiceTemplateId.HasValue,
            "No se pueden generar documentos si no está configurada la plantilla.");

        RdlTemplate template = templateRepository.FindById<RdlTemplate>(workplace.SmartMenuPaymentSettings.DownloadInvoiceTemplateId.Value);

        var batch = batchFactory.Create(
            "PDF",
            template,
            invoice,
            null);
        // The preview type is set before GetPrintPreview so the first preview can be cast to
        // PdfPrintPreview and its content attached.
        batch.PrintPreviewType = RdlPrintPreviewType.Pdf;
        var pdfDocument = ((PdfPrintPreview)batch.GetPrintPreview()[0]);

        Company company = companyRepository.Get();
        string fileName = $"{invoice.SerialNumber}.pdf";
        string mailSubject = Localize.Text(Res.Msg.MSG_SMART_MENU_INVOICE_SUBJECT, company.FiscalName, invoice.SerialNumber);
        var body = new System.Text.StringBuilder(Localize.Text(Res.Msg.MSG_SMART_MENU_INVOICE_BODY, invoice.SerialNumber));
        // The workplace footer is added after a blank line only when it is not empty.
        if (emailSettings.Footer != string.Empty)
        {
            body.AppendLine($"\n\n{emailSettings.Footer}");
        }
        // Sending runs in the background, so a delivery failure is only logged with the serial
        // number and recipient and does not change the successful response.
        workplace.EmailAccount.StartBackroundSending(request.Customer.Email, mailSubject, body.ToString(), fileName, pdfDocument.Content, (ex) =>
        {
            log.Error("No se ha podido enviar la factura {0} a {1}".F(invoice.SerialNumber, request.Customer.Email), ex);
        });

        // The audit is registered once sending has started, so it records the attempt, keyed to
        // the invoice's first ticket global id.
        auditory.Register(Audit.Event(AuditEventType.Ticket_SendMail, request, invoice.GetTicketGlobalIds().First())
                                .Text(Res.Msg.MSG_INVOICE_SEND_EMAIL, invoice.SerialNumber, request.Customer.Email));

    }
}
