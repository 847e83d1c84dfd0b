/*
 * Runs a follow-up schema and data migration. HasBeenApplied checks for
 * DisplayProfile.NumberOfProductGroupRows, the column the first step adds. Up then adjusts display
 * profiles, alters tables created by Migration_460_0_0, adds parent categories and records which
 * users applied discounts and cancellations.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_461_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsColumn("DisplayProfile", "NumberOfProductGroupRows");
		}

		protected override void Up(IDBContext db)
		{
			AddNumberOfProductGroupRowsToDisplayProfile(db);
			UpdateDisplayProfileButtonSizeValues(db);
			AddPagerModeToDisplayProfile(db);
			FixProductionLineTable(db);
			FixSelectLocationActions(db);
			AddParentCategories(db);
			AddCancelUserToTicketLine(db);
			UpdateTicketLineDiscountsColumnType(db);
			AddDiscountUsersToTicket(db);
			AddDiscountUsersToTicketLine(db);
		}

		private void UpdateTicketLineDiscountsColumnType(IDBContext db)
		{
			db.AlterColumnType("TicketLine", "CashDiscount", "decimal(12,6)");
			db.AlterColumnType("TicketLine", "DiscountRate", "decimal(12,6)");
		}

		private void AddDiscountUsersToTicketLine(IDBContext db)
		{
			db.AddNullColumn("TicketLine", "DiscountRateUserId", "int");
			db.AddNullColumn("TicketLine", "CashDiscountUserId", "int");
			// Only discounted lines with a non-blank OfferCode are attributed, to the line's own
			// UserId; isnull makes a NULL OfferCode count as blank.
			db.ExecuteNonQuery("update TicketLine set CashDiscountUserId = UserId where CashDiscount <> 0 and isnull(OfferCode, '') <> ''");
			db.ExecuteNonQuery("update TicketLine set DiscountRateUserId = UserId where DiscountRate <> 0 and isnull(OfferCode, '') <> ''");
		}

		private void AddDiscountUsersToTicket(IDBContext db)
		{
			db.AddNullColumn("Ticket", "DiscountRateUserId", "int");
			db.AddNullColumn("Ticket", "CashDiscountUserId", "int");
			// Left joins keep tickets with no invoice, and those get OpenerUserId while invoiced
			// tickets get the invoice's UserId. If a ticket appears in several invoice items,
			// which invoice's user is written is not defined.
			db.ExecuteNonQuery(@"
update t set t.CashDiscountUserId = coalesce(i.UserId, t.OpenerUserId) 
from  
	Ticket t 
	left outer join InvoiceItem ii on ii.TicketId = t.Id
	left outer join Invoice i on i.Id = ii.InvoiceId	
where CashDiscount <> 0");
			db.ExecuteNonQuery(@"
update t set t.DiscountRateUserId = coalesce(i.UserId, t.OpenerUserId) 
from  
	Ticket t 
	left outer join InvoiceItem ii on ii.TicketId = t.Id
	left outer join Invoice i on i.Id = ii.InvoiceId	
where DiscountRate <> 0");
		}

		private void AddPagerModeToDisplayProfile(IDBContext db)
        {
            db.AddNotNullColumn("DisplayProfile", "PagerMode", "int", Common.Display.PagerMode.ExternalBar);
        }

	    private void AddCancelUserToTicketLine(IDBContext db)
	    {
	        db.AddNullColumn("TicketLine", "CancelUserId", "int");
	        db.ExecuteNonQuery("update TicketLine set CancelUserId = UserId where IsCancelled = 1");
	    }

	    private void FixSelectLocationActions(IDBContext db)
	    {
	        // Removes the 30 seeded select-location rows from every profile whose Type is 1.
	        db.ExecuteNonQuery(@"
delete d
from 
	DisplayProfileSelectLocationAction d
	inner join DisplayProfile p on d.DisplayProfileId = p.Id
where p.[Type] = 1");
	    }

        private void FixProductionLineTable(IDBContext db)
        {
            db.ExecuteNonQuery("alter table ProductionLine alter column ProductionId int null");
        }

        private void UpdateDisplayProfileButtonSizeValues(IDBContext db)
		{
			// Shifts every stored size up by one, so 2 becomes 3. A second run would shift again,
			// so this step relies on the HasBeenApplied check.
			db.ExecuteNonQuery("update DisplayProfile set ValueButtonSize = ValueButtonSize + 1");
		}

		private void AddNumberOfProductGroupRowsToDisplayProfile(IDBContext db)
		{
			db.AddNotNullColumn("DisplayProfile", "NumberOfProductGroupRows", "int", 3);
		}

        private void AddParentCategories(IDBContext db)
        {
            db.AddNullColumn("Category", "ParentCategoryId", "int");
            // This key points Category at itself: ParentCategoryId must name an existing category,
            // and existing categories start with NULL.
            db.AddForeignKey("FK_Category_ParentCategoryId_Category", "Category", "ParentCategoryId", "Category");
        }
	}
}
