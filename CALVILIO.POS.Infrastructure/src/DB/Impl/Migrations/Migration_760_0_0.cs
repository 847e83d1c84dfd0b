/*
 * Runs independent schema and data changes. The migration counts as applied once DocumentPayment
 * no longer has IsTablePayment, which RemovePrepaymentsFromInvoice drops.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_760_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return !db.ExistsColumn("DocumentPayment", "IsTablePayment");
        }

        protected override void Up(IDBContext db)
        {
			AddFrozenDateIndex(db);
            RemovePrepaymentsFromInvoice(db);
            CreateCustomerSpecialPrice(db);
            AddRefundVoucherMethod(db);
            AddWarehouseCloseOutBySizeAndColor(db);
			SetAutoCloseTimeToPosWithNullAutoCloseTime(db);
        }

		private void SetAutoCloseTimeToPosWithNullAutoCloseTime(IDBContext db)
		{
			// Rows with either value NULL get both set, to auto-close off and a 60-second timeout,
			// even when only one of the two was NULL.
			db.ExecuteNonQuery("update Pos set EnableAutoCloseSession = 0, SecondsToAutoCloseSession = 60 where EnableAutoCloseSession is null or SecondsToAutoCloseSession is null");
		}

		private void AddWarehouseCloseOutBySizeAndColor(IDBContext db)
		{
			// Adds nullable columns only, with no foreign keys to Size or Color.
			db.AddNullColumn("WarehouseCloseOutLine", "SizeId", "int");
            db.AddNullColumn("WarehouseCloseOutLine", "ColorId", "int");
        }

		private void AddFrozenDateIndex(IDBContext db)
		{
			// Checked first because the index may already exist.
			if (!db.ExistsIndex("IDX_TICKET_FROZEN_DATE"))
			{
				db.CreateIndex("IDX_TICKET_FROZEN_DATE", "Ticket", "FrozenDate");
			}
		}

        private void AddRefundVoucherMethod(IDBContext db)
        {
            // Existing methods get IsRefundVoucher false and IsValidForRefund true.
            db.AddNotNullColumn("PaymentMethod", "IsRefundVoucher", "bit", false);
            db.AddNotNullColumn("PaymentMethod", "IsValidForRefund", "bit", true);
        }
        
        private void RemovePrepaymentsFromInvoice(IDBContext db)
        {
            // Prepayment rows already tied to an invoice are deleted while IsPrepayment still
            // exists to identify them. Prepayments with no InvoiceId remain after the column is
            // dropped.
            db.ExecuteNonQuery("delete from DocumentPayment where IsPrepayment = 1 and InvoiceId is not null");
            db.RemoveColumn("DocumentPayment", "IsTablePayment");
            db.RemoveColumn("DocumentPayment", "IsPrepayment");
        }

		private void CreateCustomerSpecialPrice(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[CustomerSpecialPrice](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[SaleFormatId] [int] NOT NULL,
	[CustomerId] [int] NOT NULL,
	[Main] [decimal](12, 3) NULL,
	[MenuItem] [decimal](12, 3) NULL,
	[Addin] [decimal](12, 3) NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");

			// Allows one special-price row per customer and sale format. Main, MenuItem and Addin
			// may each be NULL.
			db.ExecuteNonQuery("alter table CustomerSpecialPrice add constraint UQ_SALEFORMATID_CUSTOMERID UNIQUE(CustomerId, SaleFormatId)");
		}
    }
}
