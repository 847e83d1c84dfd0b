/*
 * Reverses the processed state of an existing invoice. The single Invoice row supplies the serie
 * and number used to look it up, and UndoProcess changes it. It is then saved through the current
 * unit-of-work session rather than through the DB writer.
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

public class InvoiceUnprocessedProcessor : UploadMessageProcessor
{
  private readonly IInvoiceRepository  repository;

  public InvoiceUnprocessedProcessor(IDBTranslator dbTranslator, IInvoiceRepository repository)
    : base(dbTranslator)
  {
    this.repository = repository;
  }

  public override bool CanProcess(string type)
  {
    return type == "Invoice_Unprocessed";
  }

  protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
  {
    var invoiceTable = data.Tables["Invoice"];
    // Any Invoice row count other than one fails here, before the repository is queried.
    Check.Ensure(invoiceTable.GetRows().Count() == 1);

    var invoice = repository.FindBySerialNumber(invoiceTable.Rows[0].GetString("Serie"),
                                                invoiceTable.Rows[0].GetInt("Number"));
    invoice.UndoProcess();
    UnitOfWork.CurrentSession.Save(invoice);
  }
}
