/*
 * Creates the tables that record Zapper QR operations, their payments and the vouchers on those
 * payments, and adds a ShowQrCode flag to print templates. The existence of ZapperOperation serves
 * as the marker that Up has already run.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	using System;

	public class Migration_46_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("ZapperOperation");
		}

		protected override void Up(IDBContext db)
		{
			this.AddZapperTables(db);
			this.AddShowQrCodeToPrintTemplates(db);
		}

		private void AddShowQrCodeToPrintTemplates(IDBContext db)
		{
			// Every existing template gets ShowQrCode set to true.
			db.AddNotNullColumn("PrintTemplate", "ShowQrCode", "bit", true);
	    }

		private void AddZapperTables(IDBContext db)
		{
			// Each operation ties a ticket and a POS to merchant, site and reference strings, plus
			// the invoice amount. Only QrCode may be null.
			db.ExecuteNonQuery(
				@"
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

			// ZapperOperationId is nullable, so a payment row can be stored without an operation.
			db.ExecuteNonQuery(
				@"
	 create table ZapperPayment (
		   Id INT IDENTITY not null,
		   Guid uniqueidentifier not null,
		   ZapperOperationId INT null,
		   PaymentId NVARCHAR(120) not null,
		   ZapperId NVARCHAR(120) not null,
		   InvoicePaidAmount DECIMAL(12,3) not null,
		   TipAmount DECIMAL(12,3) not null,
		   ZapperDiscountAmount DECIMAL(12,3) not null,
		   CreationDate DATETIME not null,
		   Sent BIT not null,
		   primary key (Id))");

			// Vouchers have no primary key and are found only through ZapperPaymentId.
			db.ExecuteNonQuery(
				@"
	 create table ZapperVoucher (
	       Name NVARCHAR(120) not null,
		   Amount DECIMAL(12,3) not null,
           ZapperPaymentId INT not null)");

			// Keys are added once all three tables exist. Ticket and Pos must already be present
			// for the first and last keys to succeed.
			db.AddForeignKey("FK_ZapperOperation_TicketId_Ticket", "ZapperOperation", "TicketId", "Ticket");
			db.AddForeignKey("FK_ZapperPayment_ZapperOperationId_ZapperOperation", "ZapperPayment", "ZapperOperationId", "ZapperOperation");
			db.AddForeignKey("FK_ZapperVoucher_ZapperPaymentId_ZapperPayment", "ZapperVoucher", "ZapperPaymentId", "ZapperPayment");
			db.AddForeignKey("FK_ZapperOperation_PosId_Pos", "ZapperOperation", "PosId", "Pos");
		}
	}
}
