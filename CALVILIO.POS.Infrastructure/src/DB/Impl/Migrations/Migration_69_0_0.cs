/*
 * Brings the SQL Server schema forward by adding offer application modes and offer links for
 * customers and tickets. It also adds line cancellation data, per-document printing settings for
 * Pos and SaleCenter, and several new setting columns with enum defaults. HasBeenApplied looks for
 * table CustomerOffer, which AddOfferToCustomer creates as Up's second step. Several steps move
 * data out of old columns before dropping them or reusing their names, so the order of statements
 * inside each method matters.
 */
using System.Linq;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_69_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("CustomerOffer");
		}

		protected override void Up(IDBContext db)
		{
			AddApplicationModeToOffer(db);
			AddOfferToCustomer(db);
			AddOfferToTicket(db);
			AddTicketPrintSettings(db);
			AddSaleCenterPrintSettings(db);
			AddLinesOrderToFamilyAndPrintTemplate(db);
			AddAfterOpenCashdrawerActionToPos(db);
			AddCancelStatusToTicketLine(db);
			AddLineCancellationReason(db);
			AddValueButtonSizeToDisplayProfile(db);
		}

		private void AddValueButtonSizeToDisplayProfile(IDBContext db)
		{
			db.AddNotNullColumn("DisplayProfile", "ValueButtonSize", "int", ValueButtonSize.Large);
		}

		private void AddLineCancellationReason(IDBContext db)
		{
			// SQL Server treats NULLs as equal in a unique constraint. So at most one row with a
			// null DeletionDate can exist per Text, while deleted rows with different deletion
			// dates may repeat it.
			db.ExecuteNonQuery(@"
create table LineCancellationReason (
       Id INT IDENTITY NOT NULL,
       [Text] NVARCHAR(200) NOT NULL,
	   [Priority] INT NOT NULL,
	   [DeletionDate] DATETIME NULL,
       primary key (Id),
	   unique ([Text], DeletionDate)
    )
");

			db.AddNotNullColumn("Pos", "IncludeCancellationsByUser", "bit", false);
		}


		private void AddCancelStatusToTicketLine(IDBContext db)
		{
			db.AddNotNullColumn("TicketLine", "CancelReason", "nvarchar(200)", "");
			db.AddNotNullColumn("TicketLine", "IsCancelled", "bit", false);

			// Marks every line of a ticket as cancelled when a Cancellation row has ItemType 'T'
			// and ItemId equal to that ticket's Id. The reason stays empty.
			db.ExecuteNonQuery(@"
update l set IsCancelled = 1, CancelReason = ''
from TicketLine l 
	inner join Ticket t on l.TicketId = t.Id
	inner join Cancellation c on c.ItemType = 'T' and c.ItemId = t.Id");
		}

		private void AddAfterOpenCashdrawerActionToPos(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "AfterOpenCashdrawerAction", "int", FlowAction.DoNothing);
		}

		private void AddLinesOrderToFamilyAndPrintTemplate(IDBContext db)
		{
			db.AddNotNullColumn("PrintTemplate", "LinesOrder", "int", LinesOrderType.ByDefault);
			db.AddNotNullColumn("Family", "InvoicePrintOrder", "int", 0);
		}

		private void AddSaleCenterPrintSettings(IDBContext db)
		{
			// Each new column first defaults to its own document type. Rows with WherePrintMode 1
			// then send ticket and both invoice kinds to BasicInvoice, and rows with mode 2 send
			// them to StandardInvoice. DeliveryNotePrinterType keeps its default in both cases.
			db.AddNotNullColumn("SaleCenter", "TicketPrinterType", "int", DocumentPrinterType.Ticket);
			db.AddNotNullColumn("SaleCenter", "BasicInvoicePrinterType", "int", DocumentPrinterType.BasicInvoice);
			db.AddNotNullColumn("SaleCenter", "StandardInvoicePrinterType", "int", DocumentPrinterType.StandardInvoice);
			db.AddNotNullColumn("SaleCenter", "DeliveryNotePrinterType", "int", DocumentPrinterType.DeliveryNote);
			db.ExecuteNonQuery("update SaleCenter set TicketPrinterType = {0}, BasicInvoicePrinterType={0}, StandardInvoicePrinterType = {0} where WherePrintMode = 1".F((int)DocumentPrinterType.BasicInvoice));
			db.ExecuteNonQuery("update SaleCenter set TicketPrinterType = {0}, BasicInvoicePrinterType={0}, StandardInvoicePrinterType = {0} where WherePrintMode = 2".F((int)DocumentPrinterType.StandardInvoice));
			// Dropped only after both updates, because they read WherePrintMode.
			db.RemoveColumn("SaleCenter", "WherePrintMode");
		}

		private void AddTicketPrintSettings(IDBContext db)
		{
			// The existing Ticket* and Invoice* columns are renamed to BasicInvoice* and
			// StandardInvoice* first, because new columns reusing the Ticket* names are added
			// further down.
			db.RenameColumn("Pos", "TicketWhenPrint", "BasicInvoiceWhenPrint");
			db.RenameColumn("Pos", "TicketDefaultWhenPrint", "BasicInvoiceDefaultWhenPrint");
			db.RenameColumn("Pos", "TicketSettingsPrinterName", "BasicInvoicePrinterName");
			db.RenameColumn("Pos", "TicketSettingsNumberOfCopies", "BasicInvoiceNumberOfCopies");

			// The foreign key is dropped before the rename and recreated under a name matching the
			// new column.
			db.DropConstraint("Pos", "FK_Pos_TicketPrintTemplateId_PrintTemplate");
			db.RenameColumn("Pos", "TicketPrintTemplateId", "BasicInvoicePrintTemplateId");
			db.AddForeignKey("FK_Pos_BasicInvoicePrintTemplateId_PrintTemplate",
				"Pos",
				"BasicInvoicePrintTemplateId",
				"PrintTemplate");

			db.RenameColumn("Pos", "InvoiceWhenPrint", "StandardInvoiceWhenPrint");
			db.RenameColumn("Pos", "InvoiceDefaultWhenPrint", "StandardInvoiceDefaultWhenPrint");
			db.RenameColumn("Pos", "InvoiceSettingsPrinterName", "StandardInvoicePrinterName");
			db.RenameColumn("Pos", "InvoiceSettingsNumberOfCopies", "StandardInvoiceNumberOfCopies");

			db.DropConstraint("Pos", "FK_Pos_InvoicePrintTemplateId_PrintTemplate");
			db.RenameColumn("Pos", "InvoicePrintTemplateId", "StandardInvoicePrintTemplateId");
			db.AddForeignKey("FK_Pos_StandardInvoicePrintTemplateId_PrintTemplate",
				"Pos",
				"StandardInvoicePrintTemplateId",
				"PrintTemplate");

			// The ticket print settings start at WhenPrint.Never with one copy. The template id
			// and printer name are filled from the basic invoice settings below.
			db.AddNotNullColumn("Pos", "TicketDefaultWhenPrint", "int", WhenPrint.Never);
			db.AddNotNullColumn("Pos", "TicketWhenPrint", "int", WhenPrint.Never);
			db.AddNotNullColumn("Pos", "TicketNumberOfCopies", "int", 1);
			db.AddNullColumn("Pos", "TicketPrinterName", "nvarchar(80)");
			db.AddNotNullColumn("Pos", "TicketPrintTemplateId", "int", 0);

			// The template id and printer name are copied from the basic invoice settings before
			// the foreign key is added. Each Pos then starts with its existing template and
			// printer for tickets instead of the placeholder 0 and null.
			db.ExecuteNonQuery("update Pos set TicketPrintTemplateId = BasicInvoicePrintTemplateId");
			db.ExecuteNonQuery("update Pos set TicketPrinterName = BasicInvoicePrinterName");

			db.AddForeignKey("FK_Pos_TicketPrintTemplateId_PrintTemplate",
				"Pos",
				"TicketPrintTemplateId",
				"PrintTemplate");
		}

		private void AddOfferToTicket(IDBContext db)
		{
			// The composite primary key allows each offer at most once per ticket. CustomerOffer
			// uses the same pattern per customer.
			db.ExecuteNonQuery(@"
create table TicketOffer (
       TicketId INT not null,
       OfferId INT not null,
       primary key (TicketId, OfferId)
    )
");

			db.AddForeignKey("FK_TicketOffer_OfferId_Offer",
				"TicketOffer",
				"OfferId",
				"Offer");

			db.AddForeignKey("FK_TicketOffer_TicketId_Offer",
				"TicketOffer",
				"TicketId",
				"Ticket");
		}

		private void AddApplicationModeToOffer(IDBContext db)
		{
			// Existing offers get OfferApplicationMode.AllTickets as their value in the new
			// not-null column.
			db.AddNotNullColumn("Offer", "ApplicationMode", "int", OfferApplicationMode.AllTickets);
		}

		private void AddOfferToCustomer(IDBContext db)
		{
			db.ExecuteNonQuery(@"
create table CustomerOffer (
        CustomerId INT not null,
       OfferId INT not null,
       primary key (CustomerId, OfferId)
    )
");

			db.AddForeignKey("FK_CustomerOffer_OfferId_Offer",
				"CustomerOffer",
				"OfferId",
				"Offer");

			db.AddForeignKey("FK_CustomerOffer_CustomerId_Offer",
				"CustomerOffer",
				"CustomerId",
				"Customer");
		}
	}
}
