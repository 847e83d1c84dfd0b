/*
 * Adds the Zapper payment schema: three tables, two generators and four foreign keys, plus a NOT
 * NULL ShowQrCode column on PrintTemplate. HasBeenApplied looks only for the ZapperOperation
 * table, so Up's two steps count as one unit. A run that stopped partway is judged by that one
 * table alone.
 */
using System;
using ICSharpCode.SharpZipLib.Zip;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    /// <summary>
    /// Upgrade 23 counts as applied once ZapperOperation exists. The ShowQrCode column is added in
    /// the same step.
    /// </summary>
    public class MiniMigration_23_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("ZapperOperation");
        }

        protected override void Up(IDBContext db)
        {
            AddZapperTables(db);
            AddShowBarcodeToPrintTemplates(db);                                    
        }

        private void AddShowBarcodeToPrintTemplates(IDBContext db)
        {
            // Existing print templates default to showing the QR code.
            db.AddNotNullColumn("PrintTemplate", "ShowQrCode", "SMALLINT", true);
        }

        private void AddZapperTables(IDBContext db)
        {
            // TicketId and PosId are bound later by foreign keys, so the Ticket and Pos tables
            // must already exist.
            db.ExecuteNonQuery(@"
	 create table ZapperOperation (
		   Id INTEGER not null,
		   TicketId INTEGER not null,	   
		   PosId INTEGER not null,
		   MerchantId VARCHAR(30) not null,
		   SiteId VARCHAR(30) not null,
		   PosReference VARCHAR(30) not null,
		   QrCode BLOB SUB_TYPE 1,
		   CreationDate TIMESTAMP not null,
		   InvoiceAmount DECIMAL(12,3) not null,
		   primary key (Id))");
            // ZapperOperationId is nullable, so a payment row can be stored without an operation.
            // Guid holds 16 raw bytes through CHARACTER SET OCTETS.
            db.ExecuteNonQuery(@"
	 create table ZapperPayment (
		   Id INTEGER not null,
		   Guid CHAR(16) CHARACTER SET OCTETS not null,
		   ZapperOperationId INTEGER,
		   PaymentId VARCHAR(120) not null,
		   ZapperId VARCHAR(120) not null,
		   CustomerFullName VARCHAR(120) not null,
		   InvoicePaidAmount DECIMAL(12,3) not null,
		   TipAmount DECIMAL(12,3) not null,
		   ZapperDiscountAmount DECIMAL(12,3) not null,
		   CreationDate TIMESTAMP not null,
		   Sent SMALLINT not null,
		   primary key (Id))");
            // ZapperVoucher has no primary key and no generator. Each row links to its payment
            // only through ZapperPaymentId.
            db.ExecuteNonQuery(@"
	 create table ZapperVoucher (
	       Name VARCHAR(120) not null,
		   Amount DECIMAL(12,3) not null,
           ZapperPaymentId INTEGER not null)");
            // These generators supply Id values for the two keyed tables. Vouchers have no
            // generator.
            db.ExecuteNonQuery("create generator sqZapperOperation");
            db.ExecuteNonQuery("create generator sqZapperPayment");
            // The tables must exist before these keys are added. Key names go through
            // ToFirebirdForeignKey before use.
            db.AddForeignKey("FK_ZapperOperation_TicketId_Ticket".ToFirebirdForeignKey(), "ZapperOperation", "TicketId",
                "Ticket");
            db.AddForeignKey("FK_ZapperPayment_ZapperOperationId_ZapperOperation".ToFirebirdForeignKey(), "ZapperPayment", "ZapperOperationId",
                "ZapperOperation");
            // ZapperPayment must exist first, because vouchers reference it.
            db.AddForeignKey("FK_ZapperVoucher_ZapperPaymentId_ZapperPayment".ToFirebirdForeignKey(), "ZapperVoucher", "ZapperPaymentId",
                "ZapperPayment");
            db.AddForeignKey("FK_ZapperOperation_PosId_Pos".ToFirebirdForeignKey(), "ZapperOperation", "PosId",
                "Pos");
        }
    }
}
