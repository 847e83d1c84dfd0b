/*
 * Replaces the whole set of payments of an existing invoice with those in the message. The invoice
 * is found by the serie and number on the first payment row, and the preconditions service can
 * veto the change. Only then are the old payments deleted, and the new rows are stamped with the
 * invoice id, trimmed to the stored schema and inserted before HubInvoicePaymentChangedEvent is
 * raised.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using log4net;

namespace CALVILIO.POS.Server.Hub.Impl;

public class InvoicePaymentChangedProcessor : UploadMessageProcessor
{
  private readonly IInvoiceRepository invoiceRepository;
  private readonly IUploadMessagePreconditions preconditions;
  private readonly ILog log;

  public InvoicePaymentChangedProcessor(IDBTranslator dbTranslator, IInvoiceRepository invoiceRepository,
                                        IUploadMessagePreconditions preconditions, ILog log)
    : base(dbTranslator)
  {
    this.invoiceRepository = invoiceRepository;
    this.preconditions = preconditions;
    this.log = log;
  }

  public override bool CanProcess(string type)
  {
    return type == "Invoice_PaymentChanged";
  }

  protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
  {
    var paymentTable = data.Tables["DocumentPayment"];
    if (paymentTable.Rows.Count == 0) // Este caso se da si una tarifa es modificada. En este caso no hay pagos que insertar y debemos salir del processor
    {
      log.Warn("Descartando mensaje de cambio de forma de pago porque no incluye ningún pago");
      return;
    }
    string serie = paymentTable.Rows[0].GetString("InvoiceSerie");
    int number = paymentTable.Rows[0].GetInt("InvoiceNumber");
    // The lookup happens before the precondition check, but nothing is written unless that check
    // passes.
    var invoice = invoiceRepository.FindBySerialNumber(serie, number);

    if (!CanChangePayment(serie, number, data)) return;
    // Deleting first makes the inserted rows the complete payment list rather than additions to
    // it; for example, two stored payments and one incoming leave one.
    dbWriter.ExecuteNonQuery($"delete from DocumentPayment where InvoiceId = {invoice.Id}");
    paymentTable.GetRows().Each(row=> row["InvoiceId"]=invoice.Id);
    UpdateSchema(paymentTable);
    InsertPayments(dbWriter, data);
    DomainEvents.Raise(new HubInvoicePaymentChangedEvent(invoice));
  }

  private bool CanChangePayment(string serie, int number, DataSet data)
  {
    return preconditions.CanChangeInvoicePayment(serie, number, "Invoice_PaymentChanged", data);
  }

  /// <summary>
  /// Eliminamos las columnas que no mapean con la base de datos, y eliminamos las filas de la tabla que 
  /// tienen algún valor null determinado.
  /// </summary>
  private static void UpdateSchema(DataTable paymentTable)
  {
    // These two columns were only used to locate the invoice and are not part of the stored
    // payment row.
    paymentTable.Columns.Remove("InvoiceSerie");
    paymentTable.Columns.Remove("InvoiceNumber");

    // ToList copies the matches first, because removing rows from the table while enumerating it
    // would fail.
    paymentTable.GetRows().Where(x => x["MethodId"] == DBNull.Value).ToList().ForEach(row => paymentTable.Rows.Remove(row));
    paymentTable.PrimaryKey = new[] { paymentTable.Columns["Id"] };
    paymentTable.Columns["Id"].AutoIncrement = true;
  }
}
