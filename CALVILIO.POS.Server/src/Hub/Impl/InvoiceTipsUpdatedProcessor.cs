/*
 * Replaces the payments of an existing invoice after its tips change, following the same steps as
 * the payment-change processor. It finds the invoice by the serie and number on the first payment
 * row and asks the preconditions service. It then deletes the stored payments, stamps and reshapes
 * the incoming rows, inserts them and raises HubInvoiceTipsUpdatedEvent.
 */
using System.Data;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Hub.Impl;

public class InvoiceTipsUpdatedProcessor : UploadMessageProcessor
{
  private readonly IInvoiceRepository invoiceRepository;
  private readonly IUploadMessagePreconditions preconditions;

  public InvoiceTipsUpdatedProcessor(IDBTranslator dbTranslator, IInvoiceRepository invoiceRepository, IUploadMessagePreconditions preconditions)
    : base(dbTranslator)
  {
    this.invoiceRepository = invoiceRepository;
    this.preconditions = preconditions;
  }

  public override bool CanProcess(string type)
  {
    return type == "Invoice_TipsUpdated";
  }

  protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
  {
    var paymentTable = data.Tables["DocumentPayment"];
    // At least one payment row is needed, since the serie and number are read from the first one.
    string serie = paymentTable.Rows[0].GetString("InvoiceSerie");
    int number = paymentTable.Rows[0].GetInt("InvoiceNumber");
    var invoice = invoiceRepository.FindBySerialNumber(serie, number);

    if (!CanChangePayment(serie, number, data)) return;
    // Deleting before inserting makes the incoming rows the complete payment list for the invoice.
    dbWriter.ExecuteNonQuery($"delete from DocumentPayment where InvoiceId = {invoice.Id}");
    paymentTable.GetRows().Each(row=> row["InvoiceId"]=invoice.Id);
    UpdateSchema(paymentTable);
    InsertPayments(dbWriter, data);
    DomainEvents.Raise(new HubInvoiceTipsUpdatedEvent(invoice));
  }


  private bool CanChangePayment(string serie, int number, DataSet data)
  {
    return preconditions.CanChangeInvoicePayment(serie, number, "Invoice_PaymentChanged", data);
  }

  /// <summary>
  /// Drops the two columns that only located the invoice and makes Id the key; unlike the
  /// payment-change version, rows with a null MethodId are kept and inserted.
  /// </summary>
  private static void UpdateSchema(DataTable paymentTable)
  {
    paymentTable.Columns.Remove("InvoiceSerie");
    paymentTable.Columns.Remove("InvoiceNumber");

    paymentTable.PrimaryKey = new[] { paymentTable.Columns["Id"] };
    paymentTable.Columns["Id"].AutoIncrement = true;
  }
}
