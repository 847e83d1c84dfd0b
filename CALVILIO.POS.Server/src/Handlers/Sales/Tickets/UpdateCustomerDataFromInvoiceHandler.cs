/*
 * Refreshes the customer data stored on an invoice from the current customer record and registers
 * an audit event for the change. The invoice is loaded first, then the customer it points to. A
 * buyer built from both is applied with UpdateCustomerData. The audit entry is linked to the
 * ticket of the invoice's first item.
 */
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class UpdateCustomerDataFromInvoiceHandler : AutoCommitMessageHandler<UpdateCustomerDataFromInvoiceRequest>
{
  private readonly IInvoiceRepository invoiceRepository;
  private readonly ICustomerRepository customerRepository;
  private readonly IAuditEventDAO auditory;

  public UpdateCustomerDataFromInvoiceHandler(IInvoiceRepository invoiceRepository, ICustomerRepository customerRepository, IAuditEventDAO auditory)
  {
    this.invoiceRepository = invoiceRepository;
    this.customerRepository = customerRepository;
    this.auditory = auditory;
  }

  protected override Bus.Common.Messages.AbstractMessage Process(UpdateCustomerDataFromInvoiceRequest request)
  {
    Domain.Documents.Invoice invoice = invoiceRepository.FindById(request.InvoiceId);
    Domain.Restaurant.Customer customerEntity = customerRepository.FindById(invoice.Customer.Id);
    // Identity fields (id, tax id, fiscal and business names, country, address) come from the
    // current customer record. The discount rate and surcharge flag are kept from the invoice's
    // existing customer data, so they stay as the invoice already had them.
    var buyer = new Domain.Restaurant.BuyerCustomer(customerEntity.Id, customerEntity.Cif, customerEntity.FiscalName, customerEntity.BusinessName, invoice.Customer.DiscountRate, invoice.Customer.ApplySurcharge, customerEntity.CountryCode, customerEntity.Address);

    invoice.UpdateCustomerData(buyer);

    // First throws InvalidOperationException on an invoice with no items. invoice.Customer is read
    // after UpdateCustomerData for both the text and the details.
    auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.Ticket_UpdateCustomerData, request, invoice.Items.First().TicketGlobalId)
      .Text(Msg.MSG_INVOICE_CUSTOMER_DATA_UPDATED, Audit.String(invoice), Audit.String(invoice.Customer))
      .Details(Audit.Details(invoice.Customer)));

    return new UpdateCustomerDataFromInvoiceResponse();
  }
}
