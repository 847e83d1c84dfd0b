/*
 * Applies a customer-data change to an invoice that is already stored locally. If the message has
 * a Ticket table, its rows are written first, then the single Invoice row. Each has its message id
 * replaced by the local one and is written as an update. The invoice is then looked up by serie
 * and number and raised in a HubInvoiceCustomerDataUpdatedEvent.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl;

public class InvoiceCustomerUpdatedProcessor : UploadMessageProcessor
{
  private readonly IInvoiceRepository invoiceRepository;

  public InvoiceCustomerUpdatedProcessor(IDBTranslator dbTranslator, IInvoiceRepository invoiceRepository)
  : base(dbTranslator)
  {
    this.invoiceRepository = invoiceRepository;
  }

  public override bool CanProcess(string type)
  {
    return type == "InvoiceCustomer_Updated";
  }

  protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
  {
    var invoiceTable = data.Tables["Invoice"];
    Check.Ensure(invoiceTable.GetRows().Count() == 1);

    if (data.Tables["Ticket"]!=null)
    {
      var ticketTable = data.Tables["Ticket"];
      var ticketOperations = new SqlOperations(ticketTable);

      // Each ticket row's Id is replaced by the local ticket id before the update that keys on it.
      RewriteId(ticketTable, r => GetTicketId(dbWriter, r));
      // Hay que Update y no Insert porque pueden venir Tickets por defecto a partir de cambios en Invoice
      ticketTable.GetRows().Each(r => ticketOperations.Update(dbWriter, r));
    }
    RewriteRelatedInvoiceId(invoiceTable, invoiceRepository);
    var invoiceOperations = new SqlOperations(invoiceTable);
    // The local invoice id is found from the row's serie and number, so the update reaches the
    // stored invoice.
    RewriteId(invoiceTable, r => GetDocumentIdBySerieAndNumber("Invoice", dbWriter, r));
    invoiceTable.GetRows().Each(r => invoiceOperations.Update(dbWriter, r));

    var invoiceRow = invoiceTable.GetRows().Single();
    DomainEvents.Raise(new HubInvoiceCustomerDataUpdatedEvent(invoiceRepository.FindBySerialNumber(invoiceRow.GetString("Serie"), invoiceRow.GetInt("Number"))));
  }
}
