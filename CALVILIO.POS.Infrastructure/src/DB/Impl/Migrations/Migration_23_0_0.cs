/*
 * Adds tables for payment operations tied to a ticket and a POS, the payments made for an
 * operation, and the vouchers on each payment. It also adds a ShowQrCode print flag that defaults
 * to true. The ZapperOperation table marks the migration as applied.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_23_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("ZapperOperation");
		}

		protected override void Up(IDBContext db)
		{
		    AddZapperTables(db);
            AddShowQrCodeToPrintTemplates(db);
		}

        private void AddShowQrCodeToPrintTemplates(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowQrCode", "bit", true);
        }

        private void AddZapperTables(IDBContext db)
        {
            db.ExecuteNonQuery(@"
	 create table ZapperOperation (
		   Id INT IDENTITY not null,
		   TicketId INT not null,
		   PosId INT not null,
		   MerchantId NVARCHAR(30) not null,
		   SiteId NVARCHAR(30) not null,
		   PosReference NVARCHAR(30) not null,
		   [QrCode] [text],
		   CreationDate DATETIME not null,
		   InvoiceAmount DECIMAL(12,3) not null,
		   primary key (Id))");

            // ZapperOperationId is nullable, so a payment may exist without an operation.
            // ZapperVoucher below has no primary key and is linked only through ZapperPaymentId.
            db.ExecuteNonQuery(@"
	 create table ZapperPayment (
		   Id INT IDENTITY not null,
		   Guid uniqueidentifier not null,
		   ZapperOperationId INT null,
		   PaymentId NVARCHAR(120) not null,
		   ZapperId NVARCHAR(120) not null,
		   CustomerFullName NVARCHAR(120) not null,
		   InvoicePaidAmount DECIMAL(12,3) not null,
		   TipAmount DECIMAL(12,3) not null,
		   ZapperDiscountAmount DECIMAL(12,3) not null,
		   CreationDate DATETIME not null,
		   Sent BIT not null,
		   primary key (Id))");

            db.ExecuteNonQuery(@"
	 create table ZapperVoucher (
	       Name NVARCHAR(120) not null,
		   Amount DECIMAL(12,3) not null,
           ZapperPaymentId INT not null)");

            // The keys are added after all three tables exist, because each table refers to one
            // created before it.
            db.AddForeignKey("FK_ZapperOperation_TicketId_Ticket", "ZapperOperation", "TicketId", "Ticket");
            db.AddForeignKey("FK_ZapperPayment_ZapperOperationId_ZapperOperation", "ZapperPayment", "ZapperOperationId", "ZapperOperation");
            db.AddForeignKey("FK_ZapperVoucher_ZapperPaymentId_ZapperPayment", "ZapperVoucher", "ZapperPaymentId", "ZapperPayment");
            db.AddForeignKey("FK_ZapperOperation_PosId_Pos", "ZapperOperation", "PosId", "Pos");
        }
	}
}
