/*
 * Empties a point-of-sale database's transactional tables in one SQL Server transaction and keeps
 * its setup tables. Reset reads the connection string from the hibernate configuration file, then
 * opens one connection and one transaction. It passes that transaction to every step: deleting
 * rows table by table, reseeding identity columns, zeroing counters, closing POS rows, clearing
 * hub communication state and, on request, giving Workplace and DigitalMenu rows new GlobalId
 * values. Progress text goes to the report callback before most steps. Nothing is saved until the
 * final Commit, so an exception at any step leaves the database as it was.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Infrastructure.DB.Impl;

public class DBDataReset : IDBDataReset
{
	/// <summary>
	/// Rows are deleted table by table in this order. Line, attachment, payment and adjustment
	/// tables come ahead of the table they are named after, and SifSettings is emptied only after
	/// Workplace stops pointing at it.
	/// </summary>
	private static readonly string[] TablesToDelete =
	[
		"AuditEvent",
		"CashTransaction",
		"IncomingDeliveryNoteTaxAdjustment",
		"IncomingDeliveryNoteAttachment",
		"IncomingDeliveryNoteLine",
		"IncomingDeliveryNote",
		"PurchaseOrderTaxAdjustment",
		"PurchaseOrderAttachment",
		"PurchaseOrderLine",
		"PurchaseOrder",
		"PurchaseInvoiceTaxAdjustment",
		"PurchaseInvoiceAttachment",
		"PurchaseInvoicePayment",
		"PurchaseInvoice",
		"InventoryCountLine",
		"InventoryCount",
		"InventoryLine",
		"Inventory",
		"StockChangeLine",
		"StockChange",
		"LotMovement",
		"Movement",
		"Lot",
		"Coupon",
		"OnlineReservation",
		"Cancellation",
		"DocumentPayment",
		"CardTransaction",
		"InvoiceItem",
		"Invoice",
		"VerifactuData",
		"SifSettings",
		"TicketBAIData",
		"DocumentExternalInfo",
		"DeliveryNoteRelatedSalesOrders",
		"SalesOrder",
		"SalesOrderDraft",
		"DeliveryNote",
		"DeliveryNoteDraft",
		"AppliedTicketOffer",
		"TicketLineRemovedIngredient",
		"TicketLineAddin",
		"TicketLine",
		"TicketOffer",
		"Ticket",
		"Reward",
		"LoyaltyInfo",
		"Appointment",
		"OccupancyStats",
		"DiscardTicketNotification",
		"UploadMessage",
		"WorkingPeriod",
		"PosCloseOutBalance",
		"PosCloseOut",
		"SystemCloseOut",
		"SuspendedSmartMenuOrderType",
		"WarehouseCloseOutLine",
		"WarehouseCloseOut",
		"DeliveryPersonBalance",
		"TrainingDocument",
		"TrainingPayment",
		"TrainingSession",
		"ScaleSaleItem",
		"ProductionLineLot",
		"ProductionLine",
		"Production"
	];

	/// <summary>
	/// Each name here also appears in TablesToDelete, so every table is already empty when Reseed
	/// sets its Id identity back.
	/// </summary>
	private static readonly string[] TablesToReseed = [
		"Appointment", "AuditEvent", "Cancellation", "CardTransaction", "CashTransaction", "Coupon",
		"OnlineReservation", "DeliveryNote", "DeliveryNoteDraft", "DocumentPayment", "IncomingDeliveryNote",
		"IncomingDeliveryNoteLine", "Inventory", "InventoryCountLine", "InventoryCount", "InventoryLine",
		"Invoice", "InvoiceItem", "TicketBAIData", "VerifactuData", "DocumentExternalInfo", "Movement",
		"PosCloseOut", "PurchaseInvoice", "PurchaseInvoicePayment", "SalesOrder",
		"SalesOrderDraft", "StockChange", "StockChangeLine", "LoyaltyInfo", "Ticket",
		"TicketLine", "WorkingPeriod", "PurchaseOrderAttachment", "PurchaseInvoiceAttachment",
		"IncomingDeliveryNoteAttachment", "Lot", "LotMovement", "WarehouseCloseOutLine",
		"WarehouseCloseOut", "TrainingSession",
		"ScaleSaleItem",
		"ProductionLine",
		"Production"
	];

	/// <summary>
	/// These tables keep their rows, but each row gets a new GlobalId when Reset is asked to
	/// regenerate them.
	/// </summary>
	private static readonly string[] TablesToGuid = ["Workplace", "DigitalMenu"];

	private readonly IFileSystem fileSystem;
	private readonly string hibernateFileName;
	
	/// <summary>
	/// The value is computed on each access, so every read opens and parses the configuration file
	/// again; the property is virtual so a subclass can supply the string directly.
	/// </summary>
	protected virtual string ConnectionString => GetConnectionString();

	/// <summary>
	/// This is the number of seconds each command may run before SqlClient abandons it, and it
	/// applies to every command built in this class.
	/// </summary>
	private const int COMMAND_TIMEOUT = 600;

	public DBDataReset(
		IFileSystem fileSystem,
		string hibernateFileName = "hibernate.cfg.xml"
		)
	{
		this.hibernateFileName = hibernateFileName;
		this.fileSystem = fileSystem;
	}

	/// <summary>
	/// The file is looked up in the application's base directory, not the working directory, and a
	/// missing file fails with a localized message.
	/// </summary>
	private string GetConnectionString()
	{
		var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, hibernateFileName);
		
		if (!fileSystem.ExistsFile(file))
			throw new ApplicationException(
				Localize.Text(Res.Msg.MSG_CONFIGURATION_FILE_NOT_AVAILABLE));
		
		return new HibernateSettingsStore(file).Load().ConnectionString;

	}
	
	public void Reset(Action<string> report, bool regenerateGuids)
	{
		// One connection and one transaction serve every step below; if an exception skips Commit,
		// disposing the transaction rolls the whole reset back.
		using var conn = new SqlConnection(ConnectionString);
		conn.Open();
		using var tx = conn.BeginTransaction();
		
		report.Invoke("Reseteando Verifactu...");
		
        // This runs before the delete loop so that no Workplace row still holds a SifSettingsId
        // when the SifSettings rows are deleted.
        Execute(conn, tx, "update Workplace set SifSettingsId = null, EnableVerifactu = 0");
        
		foreach (var table in TablesToDelete)
		{
			report.Invoke($"Borrando {table}...");
			// Table names cannot be SQL parameters, so each name from the fixed array is placed
			// into the command text.
			using var cmd = new SqlCommand($"delete from {table}", conn, tx);
			cmd.CommandTimeout = COMMAND_TIMEOUT;
			cmd.ExecuteNonQuery();
		}
		
		foreach (var table in TablesToReseed)
			Reseed(table, tx, report);
		
		report.Invoke("Reseteando Serie...");
		Execute(conn, tx, "update Serie set LastNumber = 0");
		
		report.Invoke("Cerrando puntos de venta...");
		// This clears each POS's business day, opener and cash amounts, which leaves every point
		// of sale closed with a zero balance.
		Execute(conn, tx, 
			"update Pos set BusinessDay = null, OpenDate = null, LastPartialBalanceDate = null, CurrentAmount = 0, InitialAmount = 0, TipsPendingToExtract = 0, OpenerUserId = null");
				
		report.Invoke("Reseteando comunicaciones");
		// Each last-id marker is set to 0; the AuditEvent, DiscardTicketNotification,
		// UploadMessage and SystemCloseOut tables these markers are named after were emptied
		// above.
		Execute(conn, tx, "update LastRegisteredAuditEvent set Id = 0");
		Execute(conn, tx, "update LastDiscardTicketNotification set Id = 0");
		Execute(conn, tx, "update Workplace set LastUploadedMessageId = 0, LastSystemCloseOutNumber = 0");
		Execute(conn, tx, "update HubClientComms set CheckDate = null, HubVersion = '', DownloadStatus = 0, DownloadErrorMessage = '', DownloadConfirmationDate = null, UploadDate = null, UploadStatus = 0, UploadErrorMessage = '', XmlCachedData = ''");
		
		Execute(conn, tx, "update HubComms set PendingDataId = null, PendingDataVersion = null, PendingDataXmlContent = null, UploadedDataId = null, UploadedDataVersion = null, UploadedDataXmlContent = null, CheckDate = null, CheckVersion = '', PendingDataGenerationDate = null, DownloadStatus = 0, DownloadConfirmationDate = null, DownloadErrorMessage = '', UploadStatus = '', UploadDate = null, UploadErrorMessage = ''");
		
		// GUID regeneration runs last and inside the same transaction, so a failure here also
		// undoes the deletes.
		if (regenerateGuids)
		{
			report.Invoke("Regenerando Guids");
			foreach (var table in TablesToGuid)
				ResetGuid(table, tx, ConnectionString);
		}

		tx.Commit();

	}

	private static void Reseed(string table, SqlTransaction tx, Action<string> report)
	{
		report.Invoke($"Regenerando índices {table}...");

		// For seed calculus see https://docs.microsoft.com/en-us/sql/t-sql/database-console-commands/dbcc-checkident-transact-sql?view=sql-server-2017
		// resulting seed is 1 less that we calculated, so future value will be that seed plus increment as expected
		var sql = @"
	DECLARE @new_seed INT
    DECLARE @last_value INT
    
    SELECT
            @new_seed = CONVERT(int, seed_value) - CONVERT(int, increment_value),
            @last_value = CONVERT(int, last_value)
    FROM sys.identity_columns
    WHERE name = @ColumnName AND object_id = (SELECT object_id FROM sys.tables WHERE name = @TableName)

    IF @last_value IS NOT NULL
        DBCC CHECKIDENT (@TableName, Reseed, @new_seed)
";
		using var cmd = new SqlCommand(sql, tx.Connection, tx);
		cmd.CommandTimeout = COMMAND_TIMEOUT;
		cmd.Parameters.AddWithValue("@TableName", table);
		cmd.Parameters.AddWithValue("@ColumnName", "Id");
		cmd.ExecuteNonQuery();
	}
	
	/// <summary>
	/// Every Id is read and the reader closed first, because the same connection then runs one
	/// update per row. Each row receives its own value from GlobalId.Create(), and a table with no
	/// rows produces no updates.
	/// </summary>
	private static void ResetGuid(string table, SqlTransaction tx, string connectionString)
	{
		// The ids are read inside the reset transaction, so rows changed earlier in it are seen
		// and their locks do not block this read.
		var ids = new List<int>();
		using (var readCmd = new SqlCommand($"select Id from {table}", tx.Connection, tx))
		{
			readCmd.CommandTimeout = COMMAND_TIMEOUT;
			using var reader = readCmd.ExecuteReader();
			while (reader.Read())
				ids.Add(Convert.ToInt32(reader["Id"]));
		}
		
		var sql = $"update {table} set GlobalId = @Guid where Id = @id";
		
		foreach (var id in ids)
		{
			using var cmd = new SqlCommand(sql, tx.Connection, tx);
			cmd.CommandTimeout = COMMAND_TIMEOUT;
			cmd.Parameters.AddWithValue("@Guid", GlobalId.Create());
			cmd.Parameters.AddWithValue("@id", id);
			cmd.ExecuteNonQuery();
		}
		
	}

	private static int[] IdsToReGuid(string table, string connectionString)
	{
		var sql = $"select Id from {table}";

		var list = new List<int>();
		
		using var conn = new SqlConnection(connectionString);
		conn.Open();
		using var tx = conn.BeginTransaction();
		using var cmd = new SqlCommand(sql, tx.Connection, tx);
		cmd.CommandTimeout = COMMAND_TIMEOUT;
		
		var reader = cmd.ExecuteReader();
        
		while(reader.Read())
		    list.Add(Convert.ToInt32(reader["Id"]));
            
		reader.Close();
			
		conn.Close();

		return list.ToArray();
	}
	
	private static void Execute(SqlConnection conn, SqlTransaction tx, string sql)
	{
		using var cmd = new SqlCommand(sql, conn, tx);
		cmd.CommandTimeout = COMMAND_TIMEOUT;
		
		cmd.ExecuteNonQuery();
	}
}
