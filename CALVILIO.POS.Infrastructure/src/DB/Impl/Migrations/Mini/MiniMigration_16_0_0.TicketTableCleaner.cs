/*
 * Drops the Ticket columns and the TicketPayment table that the document migrators have already
 * read and copied into Invoice, Cancellation, DeliveryNote and DocumentPayment. Up runs it after
 * InvoiceMigrator for that reason.
 */
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public partial class MiniMigration_16_0_0
	{
		class TicketTableCleaner
		{
			public void RemoveUnusedTablesAndField(IDBContext db)
			{
				RemoveUnusedFieldsFromTicket(db);
				DeleteTicketPayments(db);
			}

			private void DeleteTicketPayments(IDBContext db)
			{
				db.DeleteTable("TicketPayment");
			}

			/// <summary>
			/// The four foreign keys on the user and POS columns are dropped first, because those
			/// columns are removed right after.
			/// </summary>
			private void RemoveUnusedFieldsFromTicket(IDBContext db)
			{
				db.DropConstraint("Ticket", "FK_Ticket_InvoiceUserId_User".ToFirebirdForeignKey());
				db.DropConstraint("Ticket", "FK_Ticket_CollecterUserId_User".ToFirebirdForeignKey());
				db.DropConstraint("Ticket", "FK_Ticket_CollecterPosId_Pos".ToFirebirdForeignKey());
				db.DropConstraint("Ticket", "FK_Ticket_CancelUserId_User".ToFirebirdForeignKey());
				db.RemoveColumn("Ticket", "HasBeenPrintedAfterClose");
				db.RemoveColumn("Ticket", "PrepaidAmount");
				db.RemoveColumn("Ticket", "ClosingDate");
				db.RemoveColumn("Ticket", "CollecterUserId");
				db.RemoveColumn("Ticket", "CollecterPosId");
				db.RemoveColumn("Ticket", "TicketSerie");
				db.RemoveColumn("Ticket", "TicketNumber");
				db.RemoveColumn("Ticket", "InvoiceDate");
				db.RemoveColumn("Ticket", "InvoiceSerie");
				db.RemoveColumn("Ticket", "InvoiceNumber");
				db.RemoveColumn("Ticket", "InvoiceUserId");
				db.RemoveColumn("Ticket", "CancelDate");
				db.RemoveColumn("Ticket", "CancelReason");
				db.RemoveColumn("Ticket", "CancelUserId");
				db.RemoveColumn("Ticket", "Status");
				db.RemoveColumn("Ticket", "Profile");
				db.RemoveColumn("Ticket", "ParkReason");
				db.RemoveColumn("Ticket", "DocumentType");
				db.DeleteTable("TicketPayment");
			}
		}
	}
}
