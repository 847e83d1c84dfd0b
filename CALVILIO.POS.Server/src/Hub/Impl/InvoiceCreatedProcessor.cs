/*
 * Stores one uploaded invoice and everything attached to it, then announces it. Process first asks
 * the preconditions service whether an invoice may be created from every ticket its items
 * reference, and stops if any is refused. It then inserts the optional TicketBAI, Verifactu and
 * external-info rows so their new ids can go into the invoice row. Next it inserts the invoice to
 * get its local id, uses that id for the items and payments, and then attaches loyalty data to
 * tickets. Finally the invoice is read back from the repository, cost prices are recalculated for
 * a single-ticket invoice, and a HubInvoiceCreatedEvent is raised with it.
 */
using System;
using System.Data;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using log4net;

namespace CALVILIO.POS.Server.Hub.Impl;

public class InvoiceCreatedProcessor : UploadMessageProcessor
{
  private readonly IInvoiceRepository invoiceRepository;
  private readonly IDeliveryNoteRepository deliveryNoteRepository;
  private readonly ICostPriceProvider costPriceProvider;
  private readonly IUploadMessagePreconditions preconditions;

  public InvoiceCreatedProcessor(IDBTranslator dbTranslator, IInvoiceRepository invoiceRepository,
                                 IDeliveryNoteRepository deliveryNoteRepository,
                                 ICostPriceProvider costPriceProvider, IUploadMessagePreconditions preconditions)
    : base(dbTranslator)
  {
    this.invoiceRepository = invoiceRepository;
    this.deliveryNoteRepository = deliveryNoteRepository;
    this.costPriceProvider = costPriceProvider;
    this.preconditions = preconditions;
  }

  public override bool CanProcess(string type)
  {
    return type == "Invoice_Created";
  }

  protected override void Process(IDBWriter dbWriter, Workplace workplace, DataSet data)
  {
    // Nothing has been written yet when this check runs, so a refused message leaves the database
    // untouched.
    if (!CanCreateInvoice(dbWriter, data)) return;

    int? ticketBAIDataId = InsertTicketBAIData(dbWriter, data);
    int? verifactuDataId = InsertVerifactuData(dbWriter, data);
    int? documentExternalInfoId = InsertDocumentExternalInfo(dbWriter, data);
    // The three optional ids must exist before this insert because they are written into columns
    // of the invoice row; a null id leaves that column as the message sent it.
    int invoiceId = InsertInvoice(dbWriter, data, ticketBAIDataId, verifactuDataId, documentExternalInfoId);
    InsertInvoiceItem(dbWriter, data, invoiceId);
    InsertInvoicePayment(dbWriter, data, invoiceId);
    InsertLoyaltyInfo(dbWriter, data);
    // The event carries the invoice as read back through the repository after all rows are
    // written, not the raw message data.
    DomainEvents.Raise(new HubInvoiceCreatedEvent(UpdateCostPriceIfNeeded(invoiceId)));
  }

  /// <summary>
  /// Each LoyaltyInfo row is inserted under a fresh local id, its rewards are moved to that id and
  /// its ticket is pointed at it; a missing or empty table is skipped.
  /// </summary>
  private void InsertLoyaltyInfo(IDBWriter dbWriter, DataSet data)
  {
    if (!data.Tables.Contains("LoyaltyInfo") ||
        data.Tables["LoyaltyInfo"].Rows.Count == 0)
    {
      return;
    }

    // The insert schema is a copy without GlobalId, so that column is left out of the SQL while
    // the source rows keep it.
    var targetSchemaTable = data.Tables["LoyaltyInfo"].Clone();
    targetSchemaTable.Columns.Remove("GlobalId");
    var operations = new SqlOperations(targetSchemaTable,false);
    data.Tables["LoyaltyInfo"].GetRows().Each(row =>
    {
      var newId = operations.InsertAndGetId<int>(dbWriter, row);
      // The row's Id is still the id from the message, which is what the Reward rows refer to; for
      // example, message id 7 inserted as 152 moves the rewards tagged 7 to 152.
      var oldId = row.GetInt("Id");
      InsertRewards(dbWriter, data, oldId, newId);
      var ticketId = GetTicketId(dbWriter, row);
      dbWriter.ExecuteNonQuery($"update Ticket set LoyaltyInfoId = {newId} where Id = {ticketId}");

    });
  }

  /// <summary>
  /// Matching Reward rows are rewritten in place to the new LoyaltyInfo id and then inserted; rows
  /// for other loyalty entries are left alone, and a message with no Reward table inserts no
  /// rewards.
  /// </summary>
  private void InsertRewards(IDBWriter dbWriter, DataSet data, int oldLoyaltyInfoId, int newLoyaltyInfoId)
  {
    if (!data.Tables.Contains("Reward"))
      return;

    var rewardTable = data.Tables["Reward"];
    // ToArray fixes the selected set before the ids change, so the rewrite cannot alter which rows
    // were picked.
    var rows = rewardTable.GetRows().Where(x=> x.GetInt("LoyaltyInfoId") == oldLoyaltyInfoId).ToArray();
    rows.Each(x=> x["LoyaltyInfoId"] = newLoyaltyInfoId);

    var operations = new SqlOperations(rewardTable, true);
    rows.Each(row => operations.Insert(dbWriter, row));
  }

  /// <summary>
  /// Single requires exactly one Invoice row and throws otherwise. All stops at the first refused
  /// ticket; with no InvoiceItem rows it returns true, and the item insert then enforces that at
  /// least one exists.
  /// </summary>
  private bool CanCreateInvoice(IDBWriter dbWriter, DataSet data)
  {
    var ticketIds = data.GetRows("InvoiceItem").Select(row => GetTicketId(dbWriter, row)).ToArray();
    var invoiceSerialNumber = data.GetRows("Invoice").Single().GetString("Serie");
    var invoiceNumber = data.GetRows("Invoice").Single().GetInt("Number");

    var operation = Localize.Text(Res.Msg.MSG_CREATION_OF_INVOICE, invoiceSerialNumber, invoiceNumber);
    return ticketIds.All(id => preconditions.CanCreateDocumentFromTicket(id, operation, "Invoice_Created", data));
  }

  private Invoice UpdateCostPriceIfNeeded(int invoiceId)
  {
    var invoice = invoiceRepository.FindById(invoiceId);
    // Only a SingleTicket invoice is recalculated, and its Items must then hold exactly one Ticket
    // for the Cast and Single to succeed.
    if (invoice.ContentType == InvoiceContentType.SingleTicket)
    {
      invoice.Items.Cast<Ticket>().Single().CalculateCostPrices(costPriceProvider, forceUpdate: true);
    }

    return invoice;
  }

  private int InsertInvoice(IDBWriter dbWriter, DataSet data, int? ticketBAIDataId, int? verifactuDataId, int? documentExternalInfoId)
  {
    var invoiceTable = data.Tables["Invoice"];
    Check.Ensure(invoiceTable.GetRows().Count() == 1);
    RewriteRelatedInvoiceId(invoiceTable, invoiceRepository);
    if (ticketBAIDataId.HasValue) invoiceTable.Rows[0]["TicketBAIDataId"] = ticketBAIDataId.Value;
    if (verifactuDataId.HasValue) invoiceTable.Rows[0]["VerifactuDataId"] = verifactuDataId.Value;
    if (documentExternalInfoId.HasValue) invoiceTable.Rows[0]["DocumentExternalInfoId"] = documentExternalInfoId.Value;
    var operations = new SqlOperations(invoiceTable, false);
    var invoiceId = operations.InsertAndGetId<int>(dbWriter, invoiceTable.Rows[0]);
    // The Serie table from the same message is applied only after the invoice row is stored.
    UpdateSerie(dbWriter, data.Tables["Serie"]);
    return invoiceId;
  }

  /// <summary>
  /// Each item is linked to the new invoice and to the local ticket id, its ItemId is resolved from
  /// its item type, and then all items are inserted.
  /// </summary>
  private void InsertInvoiceItem(IDBWriter dbWriter, DataSet data, int invoiceId)
  {
    var table = data.Tables["InvoiceItem"];
    Check.Ensure(table.GetRows().Any());
    
    table.GetRows().Each(row =>
    {
      var ticketId = GetTicketId(dbWriter, row);
      row["InvoiceId"] = invoiceId;
      row["TicketId"] = ticketId;

      var itemType = row.GetString("ItemType");
      switch (itemType)
      {
        // "T" items point at the ticket itself, so ItemId equals TicketId.
        case "T":
          row["ItemId"] = ticketId;
          break;
        // "D" items point at the delivery note found for the ticket, so such a note must already
        // be stored for it.
        case "D":
          var deliveryNote = deliveryNoteRepository.FindByTicketId(ticketId);
          row["ItemId"] = deliveryNote.Id;
          break;
        default:
          throw new ArgumentException("El tipo de InvoiceItem '{0}' no es válido".F(itemType));
      }
    });

    // GlobalId is dropped after the loop and before SqlOperations is built, so it takes no part in
    // the insert; every remaining column then forms the primary key.
    table.Columns.Remove("GlobalId");
    table.PrimaryKey = table.Columns.Cast<DataColumn>().ToArray();

    var operations = new SqlOperations(table);
    table.GetRows().Each(row => operations.Insert(dbWriter, row));
  }

  private void InsertInvoicePayment(IDBWriter dbWriter, DataSet dataSet, int invoiceId)
  {
    // Every payment row gets the new invoice id before the inherited insert runs.
    dataSet.Tables["DocumentPayment"].GetRows().Each(x => x["InvoiceId"] = invoiceId);

    InsertPayments(dbWriter, dataSet);
  }

  /// <summary>
  /// Returns null when the message has no TicketBAI row, so the invoice keeps its own column value;
  /// more than one row fails the check.
  /// </summary>
  private int? InsertTicketBAIData(IDBWriter dbWriter, DataSet dataSet)
  {
    var table = dataSet.Tables["TicketBAIData"];
    if (!table.GetRows().Any()) return null;

    Check.Ensure(table.GetRows().Count() == 1);
    var operations = new SqlOperations(table, false);
    return operations.InsertAndGetId<int>(dbWriter, table.Rows[0]);
  }

  /// <summary>
  /// Works the same way as InsertTicketBAIData, applied to the VerifactuData table.
  /// </summary>
  private int? InsertVerifactuData(IDBWriter dbWriter, DataSet dataSet)
  {
    var table = dataSet.Tables["VerifactuData"];
    if (!table.GetRows().Any()) return null;

    Check.Ensure(table.GetRows().Count() == 1);
    var operations = new SqlOperations(table, false);
    return operations.InsertAndGetId<int>(dbWriter, table.Rows[0]);
  }
}
