/*
 * Creates three attachment tables, each holding a file name and binary content and each with a
 * foreign key to its parent: purchase orders, incoming delivery notes and purchase invoices. It
 * also adds a supplier priority. HasBeenApplied checks PurchaseInvoiceAttachment, which Up creates
 * in its second step through AddIncomingDeliveryNoteAttachmentTable.
 */
using CALVILIO.POS.Common.Localization;



namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_503_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("PurchaseInvoiceAttachment");
		}

		protected override void Up(IDBContext db)
		{
			AddPurchaseOrderAttachmentTable(db);
			AddIncomingDeliveryNoteAttachmentTable(db);
			AddPurchaseInvoiceAttachmentTable(db);
			AddPriorityToRegularSupplier(db);
		}

		private void AddPurchaseOrderAttachmentTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [PurchaseOrderAttachment](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[PurchaseOrderId] [int] NOT NULL,
	[FileName] [nvarchar](255) NOT NULL,
	[BinaryData] [varbinary](max) NOT NULL,
PRIMARY KEY([Id] ASC))
");
			db.AddForeignKey("FK_PurchaseOrderAttachment_PurchaseOrderId_PurchaseOrder",
				"PurchaseOrderAttachment",
				"PurchaseOrderId",
				"PurchaseOrder");
		}

		private void AddPurchaseInvoiceAttachmentTable(IDBContext db)
		{
			// Creates IncomingDeliveryNoteAttachment and links it to IncomingDeliveryNote.
			db.ExecuteNonQuery(@"
CREATE TABLE [IncomingDeliveryNoteAttachment](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[IncomingDeliveryNoteId] [int] NOT NULL,
	[FileName] [nvarchar](255) NOT NULL,
	[BinaryData] [varbinary](max) NOT NULL,
PRIMARY KEY CLUSTERED ([Id]))
");
			db.AddForeignKey("FK_IncomingDeliveryNoteAttachment_IncomingDeliveryNoteId_IncomingDeliveryNote",
				"IncomingDeliveryNoteAttachment", "IncomingDeliveryNoteId", "IncomingDeliveryNote");
		}
		private void AddIncomingDeliveryNoteAttachmentTable(IDBContext db)
		{
			// Creates PurchaseInvoiceAttachment and links it to PurchaseInvoice.
			db.ExecuteNonQuery(@"
CREATE TABLE [PurchaseInvoiceAttachment](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[PurchaseInvoiceId] [int] NOT NULL,
	[FileName] [nvarchar](255) NOT NULL,
	[BinaryData] [varbinary](max) NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))
");
			db.AddForeignKey("FK_PurchaseInvoiceAttachment_PurchaseInvoiceId_PurchaseInvoice",
				"PurchaseInvoiceAttachment", "PurchaseInvoiceId", "PurchaseInvoice");
		}

		private void AddPriorityToRegularSupplier(IDBContext db)
		{
			// Every existing regular supplier gets priority 500.
			db.AddNotNullColumn("RegularSupplier", "Priority", "int", 500);
		}
	}
}
