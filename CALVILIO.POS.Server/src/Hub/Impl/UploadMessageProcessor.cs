/*
 * Base class for hub upload message processors. A subclass says which message type it accepts and
 * applies a DataSet to the database. The public Process first translates the data to the default
 * database language when the workplace has its own language code, then calls the subclass's
 * Process. The static and instance helpers rewrite the sender's ids to local ones by GlobalId,
 * serie and number or mapping dictionaries, adjust table keys, and insert payments, card
 * transactions and external info through SqlOperations.
 */
using System.Data;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.Hub.Impl;

public abstract class UploadMessageProcessor(IDBTranslator dbTranslator) : IUploadMessageProcessor
{
    public abstract bool CanProcess(string type);

    protected abstract void Process(IDBWriter dbWriter, Workplace workplace, DataSet data);

    /// <summary>
    /// The writer is bound to UnitOfWork.CurrentSession, so every write a subclass makes goes
    /// through whatever session is current when this is called.
    /// </summary>
    public void Process(Workplace workplace, DataSet data)
    {
        IDBWriter dbWriter = new DBWriter(UnitOfWork.CurrentSession);

        // In case the database language is different from the workplace datebase language
        // the tickets will be processed in the current database language and then translated to default database language
        if(workplace.DBLanguageCode != "")
        {
            dbTranslator.ToDefault(data);
        }
        Process(dbWriter, workplace, data);
    }

    /// <summary>
    /// Each row's TicketId is replaced with the local Ticket.Id found through the row's GlobalId,
    /// and GlobalId is then dropped. A table can go through this rewrite only once.
    /// </summary>
    protected static void RewriteTicketId(IDBWriter dbWriter, DataTable table)
    {
        table.GetRows().Each(row => row["TicketId"] = GetTicketId(dbWriter, row));
        UpdateTableSchema(table, table.PrimaryKey.Select(x => x.ColumnName).ToArray());
    }

    protected static void RewriteTicketLineId(IDBWriter dbWriter, DataTable table)
    {
        table.GetRows().Each(row => row["TicketLineId"] = GetTicketLineId(dbWriter, row));
        UpdateTableSchema(table, table.PrimaryKey.Select(x => x.ColumnName).ToArray());
    }

    /// <summary>
    /// Same as the GlobalId overload, but the new TicketId comes from the caller's function.
    /// </summary>
    protected static void RewriteTicketId(DataTable table, Func<DataRow, int> getNewId)
    {
        table.GetRows().Each(row => row["TicketId"] = getNewId.Invoke(row));
        UpdateTableSchema(table, table.PrimaryKey.Select(x => x.ColumnName).ToArray());
    }

    /// <summary>
    /// Returns the old-to-new map that RewriteOwnerId needs. Id is unlocked only while rows are
    /// rewritten. Example: rows with Id 1 and 2 mapped to 57 and 58 give {1: 57, 2: 58}. Two rows
    /// with the same old Id make Add throw.
    /// </summary>
    protected Dictionary<int, int> RewriteId(DataTable table, Func<DataRow, int> getNewId)
    {
        var oldIdToNewId = new Dictionary<int, int>();
        table.Columns["Id"]!.ReadOnly = false;
        table.GetRows().Each(r =>
        {
            var oldId = Convert.ToInt32(r["Id"]);
            var newId = getNewId(r);
            r["Id"] = newId;
            oldIdToNewId.Add(oldId, newId);
        });
        table.Columns["Id"]!.ReadOnly = true;
        return oldIdToNewId;
    }

    /// <summary>
    /// Rows with a null OwnerId are left alone. A non-null OwnerId must be a key in the map, or the
    /// indexer throws, so RewriteId must run first on the table that owns the rows.
    /// </summary>
    protected void RewriteOwnerId(DataTable table, Dictionary<int, int> oldIdToNewId)
    {
        table.GetRows().Each(row =>
        {
            int? ownerId = row.GetNullableInt("OwnerId");
            if(ownerId.HasValue)
            {
                row["OwnerId"] = oldIdToNewId[ownerId.Value];
            }
        });
    }

    protected static int GetTicketId(IDBWriter dbWriter, DataRow row)
    {
        var globalId = row["GlobalId"];
        // The GlobalId is inlined as a quoted literal, so it goes through EscapeSqlLiteral first.
        return Convert.ToInt32(dbWriter.ExecuteScalar("select Id from Ticket where GlobalId = '{0}'".F(EscapeSqlLiteral(globalId)))!);
    }

    protected static int GetTicketLineId(IDBWriter dbWriter, DataRow row)
    {
        var globalId = row["GlobalId"];
        return Convert.ToInt32(dbWriter.ExecuteScalar("select Id from TicketLine where GlobalId = '{0}'".F(EscapeSqlLiteral(globalId)))!);
    }

    protected static int GetDocumentIdBySerieAndNumber(string documentTable, IDBWriter dbWriter, DataRow row)
    {
        var serie = row["Serie"];
        var number = row["Number"];
        // The table name and Number are inlined without quoting; only Serie is escaped.
        return Convert.ToInt32(dbWriter.ExecuteScalar("select Id from {0} where Serie = '{1}' and Number = {2}".F(documentTable, EscapeSqlLiteral(serie), number))!);
    }

    /// <summary>
    /// Doubles every single quote, so a value like A'B becomes A''B inside the quoted literal; a
    /// null value becomes an empty string.
    /// </summary>
    private static string EscapeSqlLiteral(object? value) => Convert.ToString(value)?.Replace("'", "''") ?? string.Empty;

    /// <summary>
    /// With no key columns given, Id is the key. The GlobalId column is always removed, and Id is
    /// set to auto-increment only when it is the sole key.
    /// </summary>
    private static void UpdateTableSchema(DataTable table, params string[] primaryKeyColumns)
    {
        primaryKeyColumns = primaryKeyColumns.Length == 0 ? ["Id"] : primaryKeyColumns;
        table.Columns.Remove("GlobalId");
        table.PrimaryKey = primaryKeyColumns.Select(x => table.Columns[x]).ToArray();
        if(primaryKeyColumns.Length == 1 && primaryKeyColumns[0] == "Id")
        {
            table.Columns["Id"]!.AutoIncrement = true;
        }
    }

    /// <summary>
    /// Returns a sorted copy through the table's DefaultView; the sort is also left set on that
    /// view.
    /// </summary>
    protected DataTable CreateSortedTable(DataTable table, string sortOrder)
    {
        var view = table.DefaultView;
        view.Sort = sortOrder;
        return view.ToTable();
    }

    /// <summary>
    /// Runs an update through SqlOperations for every row; the true flag is passed to SqlOperations
    /// as given.
    /// </summary>
    protected static void UpdateSerie(IDBWriter dbWriter, DataTable table)
    {
        var operations = new SqlOperations(table, true);
        table.GetRows().Each(row => operations.Update(dbWriter, row));
    }

    /// <summary>
    /// Card transactions are matched by TransactionId. An existing local row is reused; otherwise
    /// the row is inserted and its new Id returned. Each incoming Id is mapped to the local one.
    /// Payments then have their CardTransactionId remapped, and only payments with a MethodId are
    /// inserted.
    /// </summary>
    protected static void InsertPayments(IDBWriter dbWriter, DataSet dataSet)
    {
        var oldCardTransactionIdToNewCardTransactionId = new Dictionary<int, int>();

        var cardTransactionTable = dataSet.Tables["CardTransaction"]!;
        var carTransactionOperations = new SqlOperations(cardTransactionTable, false);
        cardTransactionTable.GetRows().ToList().ForEach(row =>
        {
            var cardTransactionId = dbWriter.ExecuteScalar("select Id from CardTransaction where TransactionId = '{0}'".F(EscapeSqlLiteral(row.GetString("TransactionId"))))
                ?? carTransactionOperations.InsertAndGetId<int>(dbWriter, row);
            int id = row.GetInt("Id");
            // Two card transaction rows with the same incoming Id make Add throw.
            oldCardTransactionIdToNewCardTransactionId.Add(id, Convert.ToInt32(cardTransactionId));
        });

        var paymentsTable = dataSet.Tables["DocumentPayment"]!;
        var paymentOperations = new SqlOperations(paymentsTable, false);
        paymentsTable.GetRows().Each(row =>
        {
            int? cardTransactionId = row.GetNullableInt("CardTransactionId");
            if(cardTransactionId.HasValue)
            {
                row["CardTransactionId"] = oldCardTransactionIdToNewCardTransactionId[cardTransactionId.Value];
            }
            if(row.GetNullableInt("MethodId").HasValue)
            {
                paymentOperations.Insert(dbWriter, row);
            }
        });
    }

    /// <summary>
    /// Only the first row is read. When RelatedInvoiceSerie is non-empty, the related invoice must
    /// already exist locally or Check.Assert fails. Either way the serie and number columns are
    /// removed and Id becomes the auto-increment key.
    /// </summary>
    protected static void RewriteRelatedInvoiceId(DataTable invoiceTable, IInvoiceRepository invoiceRepository)
    {
        var relatedInvoiceSerie = invoiceTable.Rows[0].GetString("RelatedInvoiceSerie");
        var relatedInvoiceNumber = invoiceTable.Rows[0].GetInt("RelatedInvoiceNumber");
        if(relatedInvoiceSerie != String.Empty)
        {
            var relatedInvoice = invoiceRepository.FindBySerialNumber(relatedInvoiceSerie, relatedInvoiceNumber);
            Check.Assert(relatedInvoice != null, "No se puede importar la factura {0}-{1} porque su factura relacionada {2}-{3} no existe".F(invoiceTable.Rows[0].GetString("Serie"), invoiceTable.Rows[0].GetString("Number"), relatedInvoiceSerie, relatedInvoiceNumber));
            invoiceTable.Rows[0]["RelatedInvoiceId"] = relatedInvoice!.Id;
        }
        invoiceTable.Columns.Remove("RelatedInvoiceSerie");
        invoiceTable.Columns.Remove("RelatedInvoiceNumber");
        invoiceTable.PrimaryKey = [invoiceTable.Columns["Id"]!];
        invoiceTable.Columns["Id"]!.AutoIncrement = true;
    }

    /// <summary>
    /// Mirrors RewriteRelatedInvoiceId for delivery notes: only the first row is read, the related
    /// note is resolved by serie and number, and the lookup columns are removed.
    /// </summary>
    protected static void RewriteRelatedDeliveryNoteId(DataTable noteTable, IDeliveryNoteRepository deliveryNoteRepository)
    {
        var relatedDeliveryNoteSerie = noteTable.Rows[0].GetString("RelatedDeliveryNoteSerie");
        var relatedDeliveryNoteNumber = noteTable.Rows[0].GetInt("RelatedDeliveryNoteNumber");
        if(relatedDeliveryNoteSerie != String.Empty)
        {
            var relatedDeliveryNote = deliveryNoteRepository.FindBySerialNumber(relatedDeliveryNoteSerie, relatedDeliveryNoteNumber);
            Check.Assert(relatedDeliveryNote != null, "No se puede importar el albarán {0}-{1} porque su albarán relacionado {2}-{3} no existe".F(noteTable.Rows[0].GetString("Serie"), noteTable.Rows[0].GetString("Number"), relatedDeliveryNoteSerie, relatedDeliveryNoteNumber));
            noteTable.Rows[0]["RelatedDeliveryNoteId"] = relatedDeliveryNote!.Id;
        }
        noteTable.Columns.Remove("RelatedDeliveryNoteSerie");
        noteTable.Columns.Remove("RelatedDeliveryNoteNumber");
        noteTable.PrimaryKey = [noteTable.Columns["Id"]!];
        noteTable.Columns["Id"]!.AutoIncrement = true;
    }

    /// <summary>
    /// Returns null when the table is empty. Otherwise exactly one row is allowed, and it is
    /// inserted to return its new Id.
    /// </summary>
    protected int? InsertDocumentExternalInfo(IDBWriter dbWriter, DataSet data)
    {
        var table = data.Tables["DocumentExternalInfo"]!;
        if(!table.GetRows().Any())
        {
            return null;
        }
        Check.Ensure(table.GetRows().Count() == 1);
        return new SqlOperations(table, false).InsertAndGetId<int>(dbWriter, table.Rows[0]);
    }
}
