/*
 * Adds lot and serial-number traceability to a Firebird database. It adds Product columns, Lot and
 * LotMovement tables, the StockChange and StockChangeLine tables, a LotId link on
 * IncomingDeliveryNoteLine, and serial-number tables for delivery note lines, stock change lines
 * and ticket lines, plus a SerialNumberMovement table. Each table keyed by a single Id gets a
 * generator named SQ plus the table name; the serial link tables use composite keys and get none.
 * The call order in Up matters because foreign keys need their target tables to exist, and a final
 * step renumbers one AuditEvent type code.
 */
using System;
using Castle.Core;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public class MiniMigration_8_0_0 : MiniMigration
	{
		protected override Boolean HasBeenApplied(IDBContext db)
		{
			// HasTraceability is added in the first step of Up, so its presence marks this
			// migration as run.
			return db.ExistsColumn("Product", "HasTraceability");
		}

		protected override void Up(IDBContext db)
		{
			AddTraceabilityColumnsToProduct(db);
			AddLotAndLotMovementTable(db);
			AddStockChangesTables(db);
			AddLotToIncomingDeliveryNoteLineTable(db);
			AddIncomingDeliveryNoteLineSerialTable(db);
			AddSerialNumberMovementTable(db);
			AddStockChangeLineSerialTable(db);
			AddTicketLineSerialTable(db);
            RenameAuditEvent(db);
		}

	    private void RenameAuditEvent(IDBContext db)
	    {
	        // Events of type 102 are renumbered to 20021; other types are left as they are.
	        db.ExecuteNonQuery("update AuditEvent set Type = 20021 where Type = 102");
	    }

	    private void AddTicketLineSerialTable(IDBContext db)
		{
			// The composite primary key lets each serial number appear only once per ticket line.
			db.ExecuteNonQuery(@"
create table TicketLineSerial (
        TicketLineId INTEGER not null,
       SerialNumber VARCHAR(120) not null,
       primary key (TicketLineId, SerialNumber)
    )
");
			// Each foreign key name in this migration passes through ToFirebirdForeignKey before
			// the constraint is created.
			db.AddForeignKey("FK_TicketLineSerial_TicketLineId_TicketLine".ToFirebirdForeignKey(), "TicketLineSerial", "TicketLineId", "TicketLine");
		}

		private void AddStockChangeLineSerialTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
 create table StockChangeLineSerial (
        StockChangeLineId INTEGER not null,
       SerialNumber VARCHAR(120) not null,
       primary key (StockChangeLineId, SerialNumber)
    )
");
			db.AddForeignKey("FK_StockChangeLineSerial_StockChangeLineId_StockChangeLine".ToFirebirdForeignKey(), "StockChangeLineSerial", "StockChangeLineId", "StockChangeLine");
		}

		private void AddSerialNumberMovementTable(IDBContext db)
		{
			// Date is quoted because DATE is a reserved word in Firebird; the table has no foreign
			// keys and keeps ProductName next to ProductId.
			db.ExecuteNonQuery(@"
    create table SerialNumberMovement (
        Id INTEGER not null,
       ""Date"" TIMESTAMP not null,
       Type INTEGER not null,
       SourceId INTEGER not null,
       SourceLineId INTEGER not null,
       ProductId INTEGER not null,
       ProductName VARCHAR(120) not null,
       QuantityInSaleUnit DECIMAL(12, 3) not null,
       SerialNumber VARCHAR(120) not null,
       primary key (Id)
    )
");
			// The sequence generator is created next to the table, since the Id column has no
			// default of its own.
			db.ExecuteNonQuery(@"CREATE GENERATOR ""SQSERIALNUMBERMOVEMENT""");
		}

		

		private void AddIncomingDeliveryNoteLineSerialTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
 create table IncomingDeliveryNoteLineSerial (
       IncomingDeliveryNoteLineId INTEGER not null,
       SerialNumber VARCHAR(120) not null,
       primary key (IncomingDeliveryNoteLineId, SerialNumber)
    )
");
			db.AddForeignKey("FK_IncomingDeliveryNoteLineSerial_IncomingDeliveryNoteLineId_IncomingDeliveryNoteLine".ToFirebirdForeignKey(), 
				"IncomingDeliveryNoteLineSerial", 
				"IncomingDeliveryNoteLineId",
				"IncomingDeliveryNoteLine");
		}

		private void AddTraceabilityColumnsToProduct(IDBContext db)
		{
			// Both columns are not null, so existing products need a value; false is the value
			// passed for each.
			db.AddNotNullColumn("Product", "TraceabilityMode", "INTEGER", false);
			db.AddNotNullColumn("Product", "HasTraceability", "SMALLINT", false);
		}

		private void AddLotToIncomingDeliveryNoteLineTable(IDBContext db)
		{
			// LotId stays nullable so existing delivery note lines need no lot; the Lot table
			// already exists because AddLotAndLotMovementTable runs earlier.
			db.AddNullColumn("IncomingDeliveryNoteLine", "LotId", "INTEGER");
			db.AddForeignKey("FK_IncomingDeliveryNoteLine_LotId_Lot".ToFirebirdForeignKey(), "IncomingDeliveryNoteLine", "LotId", "Lot");
		}

		private void AddStockChangesTables(IDBContext db)
		{
			db.ExecuteNonQuery(@" 
create table StockChange (
        Id INTEGER not null,
       ""Date"" TIMESTAMP not null,
       Reason VARCHAR(120) not null,
       primary key (Id)
    )");
			db.ExecuteNonQuery(@"CREATE GENERATOR ""SQSTOCKCHANGE""");
			// StockChangeId, StockChangeLineIndex and LotId are nullable, so a line may exist
			// without a parent change or a lot.
			db.ExecuteNonQuery(@"
create table StockChangeLine (
        Id INTEGER not null,
       ProductId INTEGER not null,
       ProductName VARCHAR(120) not null,
       QuantityInSaleUnit DECIMAL(12, 3) not null,
       StockChangeId INTEGER,
       StockChangeLineIndex INTEGER,
	   LotId INTEGER,
       primary key (Id)
    )");
			db.ExecuteNonQuery(@"CREATE GENERATOR ""SQSTOCKCHANGELINE""");

			// The constraints are added once both tables exist; the Lot foreign key relies on the
			// Lot table created in the previous step.
			db.AddForeignKey("FK_StockChangeLine_StockChangeId_StockChange".ToFirebirdForeignKey(), "StockChangeLine", "StockChangeId", "StockChange");
			db.AddForeignKey("FK_StockChangeLine_LotId_Lot".ToFirebirdForeignKey(), "StockChangeLine", "LotId", "Lot");
		}

		private void AddLotAndLotMovementTable(IDBContext db)
		{
			// The unique pair lets one lot number be reused across products, but not twice for the
			// same product.
			db.ExecuteNonQuery(@"
  create table Lot (
        Id INTEGER not null,
       Number VARCHAR(120) not null,
		ProductId INTEGER not null,
       PackingDate TIMESTAMP,
       ExpirationDate TIMESTAMP,
	   Notes VARCHAR(1024),       
       primary key (Id),
      unique (Number, ProductId)
    )
");
			db.ExecuteNonQuery(@"CREATE GENERATOR ""SQLOT""");
			// Each movement records Type, SourceId and SourceLineId with its quantity; LotId is
			// nullable.
			db.ExecuteNonQuery(@"
   create table LotMovement (
        Id INTEGER not null,
       ""Date"" TIMESTAMP not null,
       Type INTEGER not null,
       SourceId INTEGER not null,
       SourceLineId INTEGER not null,
       QuantityInSaleUnit DECIMAL(12, 3) not null,
       LotId INTEGER,
       primary key (Id)
    )
");
			db.ExecuteNonQuery(@"CREATE GENERATOR ""SQLOTMOVEMENT""");

			// Both foreign keys are added only after Lot and LotMovement exist.
			db.AddForeignKey("FK_Lot_ProductId_Product".ToFirebirdForeignKey(), "Lot", "ProductId", "Product");
			db.AddForeignKey("FK_LotMovement_LotId_Lot".ToFirebirdForeignKey(), "LotMovement", "LotId", "Lot");
		}
	}
}
