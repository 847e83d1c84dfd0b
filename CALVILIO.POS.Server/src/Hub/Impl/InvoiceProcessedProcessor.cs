/*
 * Marks an existing invoice as processed. The single Invoice row of the message gives the serie
 * and number to find the invoice and the ProcessedDate to pass to its Process method. The changed
 * invoice is then saved through the current unit-of-work session rather than through the DB
 * writer.
 */
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Hub.Impl;

public class InvoiceProcessedProcessor : UploadMessageProcessor
{
  private readonly IInvoiceRepository  repository;

  public InvoiceProcessedProcessor(IDBTranslator dbTranslator, IInvoiceRepository repository)
    : base(dbTranslator)
  {
    this.repository = repository;
  }

  public override bool CanProcess(string type)
  {
    return type == "Invoice_Processed";
  }

  protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
  {
    var invoiceTable = data.Tables["Invoice"];
    // Any Invoice row count other than one fails here, before the lookup.
    Check.Ensure(invoiceTable.GetRows().Count() == 1);

    var invoice = repository.FindBySerialNumber(invoiceTable.Rows[0].GetString("Serie"),
                                                invoiceTable.Rows[0].GetInt("Number"));
    var processedDate = invoiceTable.Rows[0].GetDate("ProcessedDate");
    invoice.Process(processedDate);
    UnitOfWork.CurrentSession.Save(invoice);
  }
}
