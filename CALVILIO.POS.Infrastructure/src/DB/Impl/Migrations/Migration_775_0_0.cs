/*
 * Rebuilds the User trigger that rejects repeated card numbers, then ties InvoiceItem.TicketId to
 * Ticket with a foreign key and makes that column unique; the foreign key also serves as the
 * applied marker.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_775_0_0 : Migration
{
	/// <summary>
	/// The foreign key added by the second step of Up is the marker that this migration already
	/// ran.
	/// </summary>
	protected override bool HasBeenApplied(IDBContext db) => db.ExistsForeignKey("InvoiceItem", "FK_InvoiceItem_TicketId_Ticket");

	protected override void Up(IDBContext db)
	{
		this.RecreateUserCardNumberTrigger(db);
		this.AddForeignKeyFromInvoiceItemToTicketId(db);
		this.AddUniqueIndexToInvoiceItemTicketId(db);
	}

	void AddUniqueIndexToInvoiceItemTicketId(IDBContext db)
	{
		// The old non-unique index must exist for this drop to succeed, and the unique replacement
		// fails if two invoice items already share a TicketId, so afterwards each ticket is
		// referenced by at most one invoice item.
		db.ExecuteNonQuery("drop index invoiceitem.idx_invoiceitem_ticketid");
		db.ExecuteNonQuery("create unique index idx_invoiceitem_ticketid on InvoiceItem(TicketId)");
	}

	void AddForeignKeyFromInvoiceItemToTicketId(IDBContext db)
	{
		db.AddForeignKey("FK_InvoiceItem_TicketId_Ticket", "InvoiceItem", "TicketId", "Ticket");
	}

	void RecreateUserCardNumberTrigger(IDBContext db)
	{
		// For each inserted or updated row, each card column is compared with both card columns of
		// other undeleted users; blank cards are skipped, and any match raises a severity 16 error
		// and rolls back the transaction.
		db.ExecuteNonQuery("drop trigger [dbo].[trg_unique_cardNumbers]");
		db.ExecuteNonQuery(@"create trigger [dbo].[trg_unique_cardNumbers] on [dbo].[User] for insert, update as

					set nocount on

					declare @duplicated as nvarchar(500)
					declare @msg as nvarchar(500)
					
					set @duplicated = (
						select top 1 i.CardNumber
						from
							inserted i
							inner join [User] u on (i.CardNumber = u.CardNumber or i.CardNumber = u.CardNumber2)
						where
							u.DeletionDate is null and							
							i.Id <> u.Id and
							i.CardNumber <> '' and
							i.DeletionDate is null
					)

					if @duplicated is not null
					begin
						
						set @msg ='Se ha intentado insertar o actualizar un usuario con una tarjeta repetida: ' + @duplicated
						raiserror(@msg, 16, 1)
						rollback transaction
					end	
					
					set @duplicated = (
						select top 1 i.CardNumber2
						from
							inserted i
							inner join [User] u on (i.CardNumber2 = u.CardNumber or i.CardNumber2 = u.CardNumber2)
						where
							u.DeletionDate is null and							
							i.Id <> u.Id and
							i.CardNumber2 <> '' and
							i.DeletionDate is null
					)

					if @duplicated is not null
					begin
						set @msg ='Se ha intentado insertar o actualizar un usuario con una tarjeta repetida: ' + @duplicated
						raiserror(@msg, 16, 1)
						rollback transaction
					end");
	}
}
