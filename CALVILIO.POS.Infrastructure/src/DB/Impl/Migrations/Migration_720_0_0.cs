/*
 * Adds a Pos gift-ticket flag, a PrintTemplate HidePrices flag, a user FullName, a nullable
 * SeatNumber on preparation items and five suggested tip rates on Workplace. It also grants
 * permission 414 to profiles and renames the Workplace tip columns with a Fixed prefix.
 * HasBeenApplied reports the migration as applied once Pos.AllowPrintTicketGift exists.
 */
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_720_0_0 : Migration
	{ 
		protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Pos", "AllowPrintTicketGift");
        }

        protected override void Up(IDBContext db)
        {
			AddAllowPrintTicketGiftToPos(db);
			AddHidePricesToPrintTemplateParameters(db);
			AddFullNameToUsers(db);
			AddPosCloseDayWithOpenTicketsPermission(db);
			AddSeatNumberToDisplayPreparationItem(db);
			RenameWorkplaceTipSettingsToFixedTipSettings(db);
			AddSuggestedTipSettingsToWorkplace(db);
        }

		private void AddSuggestedTipSettingsToWorkplace(IDBContext db)
		{
			// Each rate is a required decimal(12,6) that starts at 0 on every existing workplace.
			db.AddNotNullColumn("Workplace", "SuggestedTipRate1", "decimal(12,6)", 0);
			db.AddNotNullColumn("Workplace", "SuggestedTipRate2", "decimal(12,6)", 0);
			db.AddNotNullColumn("Workplace", "SuggestedTipRate3", "decimal(12,6)", 0);
			db.AddNotNullColumn("Workplace", "SuggestedTipRate4", "decimal(12,6)", 0);
			db.AddNotNullColumn("Workplace", "SuggestedTipRate5", "decimal(12,6)", 0);
		}

		private void RenameWorkplaceTipSettingsToFixedTipSettings(IDBContext db)
		{
			db.RenameColumn("Workplace", "TipRate", "FixedTipRate");
			db.RenameColumn("Workplace", "TipApplyTo", "FixedTipApplyTo");
			db.RenameColumn("Workplace", "TipIgnoreTicketDiscounts", "FixedTipIgnoreTicketDiscounts");
			db.RenameColumn("Workplace", "TipVatId", "FixedTipVatId");
			// The foreign key is renamed along with TipVatId, so its name keeps matching the
			// FixedTipVatId column.
			db.RenameConstraint("FK_Workplace_TipVatId_Vat", "FK_Workplace_FixedTipVatId_Vat");
		}

		private void AddSeatNumberToDisplayPreparationItem(IDBContext db)
		{
			db.AddNullColumn("DisplayPreparationItem", "SeatNumber", "int");
		}

		private void AddPosCloseDayWithOpenTicketsPermission(IDBContext db)
		{
			// Every profile except Id 1 gets permission 414. With no column list, the values map
			// to ProfilePermission's columns by position.
			db.ExecuteNonQuery(@"
INSERT INTO ProfilePermission
SELECT Id as ProfileId, 414 as Permission FROM UserProfile WHERE Id <> 1");
		}

		private void AddAllowPrintTicketGiftToPos(IDBContext db)
		{
			db.AddNotNullColumn("Pos", "AllowPrintTicketGift", "bit", false);
		}
		private void AddHidePricesToPrintTemplateParameters(IDBContext db)
		{
			db.AddNotNullColumn("PrintTemplate", "HidePrices", "bit", false);
		}
		private void AddFullNameToUsers(IDBContext db)
		{
			db.AddNotNullColumn("User", "FullName", "nvarchar(250)", "");
		}
	}
}
