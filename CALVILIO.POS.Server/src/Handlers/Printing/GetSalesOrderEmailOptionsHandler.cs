/*
 * Gathers what a client needs to email a sales order: the customer's address, a localized subject
 * and body, every RDL template as a choice with the first one preselected, and whether the
 * workplace has an email account. It reads the order, the customer, the templates and the
 * workplace email settings from their repositories and writes nothing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
namespace CALVILIO.POS.Server.Handlers.Printing
{
    public class GetSalesOrderEmailOptionsHandler : AutoCommitMessageHandler<GetSalesOrderEmailOptionsRequest>
    {
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IMapper<PrintTemplate, PrintTemplateInListDTO> mapper;
        private readonly ICustomerRepository customerRepository;
        private readonly IPrintTemplateRepository templateRepository;
        private readonly IWorkplaceEmailSettingsRepository emailSettingsRepository;

        public GetSalesOrderEmailOptionsHandler(ISalesOrderRepository salesOrderRepository, ICustomerRepository customerRepository, IPrintTemplateRepository templateRepository,
            IMapper<PrintTemplate, PrintTemplateInListDTO> mapper, IWorkplaceEmailSettingsRepository emailSettingsRepository)
        {
            this.salesOrderRepository = salesOrderRepository;
            this.customerRepository = customerRepository;
            this.templateRepository = templateRepository;
            this.mapper = mapper;
            this.emailSettingsRepository = emailSettingsRepository;
        }

        protected override AbstractMessage Process(GetSalesOrderEmailOptionsRequest message)
        {
            var salesOrder = salesOrderRepository.GetById(message.SalesOrderId);
            // The address is read only when the order has a customer whose id is not the default
            // value; that customer is loaded again from its repository. Otherwise the email field
            // is an empty string.
            string customerEmail = salesOrder.Customer != null && salesOrder.Customer.Id != default
                ? customerRepository.FindById(salesOrder.Customer.Id).Email
                : "";

            // Only RdlTemplate entries are listed, each mapped to its list DTO in the order the
            // repository returns them.
            var templates = templateRepository.FindAll<Domain.Printing.Rdl.RdlTemplate>()
                .Select(mapper.Map)
                .ToArray();

            // The email settings are found through the workplace of the point of sale's group, and
            // their footer is appended to the body.
            var workplaceEmail = emailSettingsRepository.FindByWorkplace(salesOrder.Pos.Group.Workplace);

            var response = new GetSalesOrderEmailOptionsResponse();

            // The body is the localized message with the serial number, then a blank line, then
            // the footer. For example, a footer of "Regards" ends the body with "\n\nRegards".
            response.Options = new DocumentEmailOptionsDTO
            {
                Email = customerEmail,
                DocumentId = salesOrder.Id,
                Body = Localize.Text(Msg.MSG_SALES_ORDER_EMAIL_BODY, salesOrder.SerialNumber) + "\n\n" + workplaceEmail.Footer,
                Subject = Localize.Text(Msg.MSG_SALES_ORDER_EMAIL_SUBJECT, salesOrder.SerialNumber),
                ExistingTemplates = templates,
                Template = templates.FirstOrDefault(),
                HasEmailAccount = salesOrder.Pos.Workplace.EmailAccount.Id > 0,
            };

            return response;
        }
    }
}
