/*
 * Gathers what the client needs to pre-fill an email for an invoice. This includes the recipient,
 * the subject and body text, the available RDL templates and whether the workplace has an email
 * account. The invoice is loaded by id, and its customer, POS and workplace are used to look up
 * the email address and email settings. Only templates of type RdlTemplate are offered.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Handlers.SystemManagement;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetInvoiceEmailOptionsHandler : AutoCommitMessageHandler<GetInvoiceEmailOptionsRequest>
    {
        private readonly IInvoiceRepository invoiceRepository;
        private readonly ICustomerRepository customerRepository;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IMapper<PrintTemplate, PrintTemplateInListDTO> mapper;
        private readonly IWorkplaceEmailSettingsRepository emailSettingsRepository;

        public GetInvoiceEmailOptionsHandler(IInvoiceRepository invoiceRepository, ICustomerRepository customerRepository, IPrintTemplateRepository templateRepository, IMapper<PrintTemplate, PrintTemplateInListDTO> mapper, IWorkplaceEmailSettingsRepository emailSettingsRepository)
        {
            this.invoiceRepository = invoiceRepository;
            this.customerRepository = customerRepository;
            this.templateRepository = templateRepository;
            this.mapper = mapper;
            this.emailSettingsRepository = emailSettingsRepository;
        }

        protected override AbstractMessage Process(GetInvoiceEmailOptionsRequest message)
        {
            var invoice = invoiceRepository.FindById(message.InvoiceId);

            // The email address is looked up only when the invoice has a customer with a non-zero
            // id, and the customer is reloaded through the repository. Otherwise the address is an
            // empty string, not null.
            var email = invoice.Customer != null && invoice.Customer.Id != 0
                ? customerRepository.FindById(invoice.Customer.Id).Email
                : "";

            // Only RDL templates are listed. ESC/POS templates are never offered for email.
            var rdlTemplates = templateRepository.FindAll<RdlTemplate>()
                .Select(mapper.Map)
                .ToArray();

            // The email settings come from the workplace of the POS's group. Their Footer is
            // appended to the body below.
            var emailSettings = emailSettingsRepository.FindByWorkplace(invoice.Pos.Group.Workplace);

            // For serial number S-15, the body is the localized body text for S-15, then two
            // newlines, then the footer, and the subject is the localized subject text for S-15.
            // Template defaults to the first RDL template, or null when there is none.
            // HasEmailAccount is true only when the POS workplace's email account id is greater
            // than zero.
            return new GetInvoiceEmailOptionsResponse
            {
                Options = new DocumentEmailOptionsDTO
                {
                    Email = email,
                    DocumentId = invoice.Id,
                    Body = Localize.Text(Msg.MSG_INVOICE_EMAIL_BODY, invoice.SerialNumber) + "\n\n" + emailSettings.Footer,
                    Subject = Localize.Text(Msg.MSG_INVOICE_EMAIL_SUBJECT, invoice.SerialNumber),
                    ExistingTemplates = rdlTemplates,
                    Template = rdlTemplates.FirstOrDefault(),
                    HasEmailAccount = invoice.Pos.Workplace.EmailAccount.Id > 0
                }
            };
        }
    }
}
