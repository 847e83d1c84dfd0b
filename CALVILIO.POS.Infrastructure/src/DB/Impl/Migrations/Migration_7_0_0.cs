/*
 * Adds PLU codes to products, a kitchen print template that every point of sale references,
 * print-template flags, predefined-note groups, a direct-sale product flag and a price-list
 * schedule table. Up creates each table before adding the foreign keys that point to or from it.
 */
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_7_0_0 : Migration
{
	/// <summary>
	/// The PLU column is the first change Up makes, so its existence marks the migration as
	/// applied.
	/// </summary>
	protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn("Product", "PriceLookUpCode");

	protected override void Up(IDBContext db)
	{
		AddPLUCodeToProduct(db);
		AddKitchenPrintTemplate(db);
		AddShowPreparationOrderId(db);
		AddPredefinedNoteGroups(db);
		AddShowTicketLineNotesToPrintTemplate(db);
        AddIncludeSellButtonToProduct(db);
		AddPriceListScheduler(db);
    }

    static void AddPriceListScheduler(IDBContext db)
    {
        // The end column is bracketed because END is a reserved word in T-SQL; the seven weekday
        // bits are all required.
        db.ExecuteNonQuery(@$"  
create table PriceListSchedule (
        Id INT IDENTITY NOT NULL,
       Start DATETIME not null,
       [end] DATETIME not null,
       SaleCenterId INT null,
       PriceListId INT null,
       Monday BIT not null,
       Tuesday BIT not null,
       Wednesday BIT not null,
       Thursday BIT not null,
       Friday BIT not null,
       Saturday BIT not null,
       Sunday BIT not null,
       primary key (Id)
    )");
        db.AddForeignKey("FK_PriceListSchedule_SaleCenterId_SaleCenter", "PriceListSchedule", "SaleCenterId", "SaleCenter");
        db.AddForeignKey("FK_PriceListSchedule_PriceListId_SaleCenter", "PriceListSchedule", "PriceListId", "PriceList");
    }

    static void AddIncludeSellButtonToProduct(IDBContext db)
    {
        db.AddNotNullColumn("Product", "UseAsDirectSale", "BIT", false);
    }

    static void AddShowTicketLineNotesToPrintTemplate(IDBContext db)
	{
		// Only this step checks for an existing column, so Up does not fail here if
		// ShowTicketLineNotes is already on PrintTemplate.
		if (!db.ExistsColumn("PrintTemplate", "ShowTicketLineNotes"))
		{
			db.AddNotNullColumn("PrintTemplate", "ShowTicketLineNotes", "BIT", false);
		}
	}
	
    static void AddPredefinedNoteGroups(IDBContext db)
	{
        // Every existing note gets ValidForAllGroups set to true.
        db.AddNotNullColumn("PredefinedNote", "ValidForAllGroups", "BIT", true);
		db.ExecuteNonQuery(@"
create table PredefinedNotesGroups (
       PredefinedNoteId INT not null,
       ProductGroupType NVARCHAR(255) null,
       ProductGroupId INT null
    )
");
		db.AddForeignKey("FK_PredefinedNotesGroup_PredefinedNoteId_PredefinedNote", "PredefinedNotesGroups", "PredefinedNoteId", "PredefinedNote");
    }

    static void AddShowPreparationOrderId(IDBContext db)
    {
        db.AddNotNullColumn("PrintTemplate", "ShowPreparationOrderId", "BIT", false);
    }

    static void AddKitchenPrintTemplate(IDBContext db)
	{
		db.ExecuteNonQuery(@"
create table KitchenPrintTemplate (
	Id INT IDENTITY NOT NULL,
	SortProductsByFamily BIT not null,
	ShowOrderId BIT not null,
	ShowPLUCodes BIT not null,
	primary key (Id)
)");
		// This seed row must come first: the table is new, so its identity gives it Id 1, which is
		// the default every existing Pos row receives next and which the foreign key then requires
		// to exist.
		db.ExecuteNonQuery("insert into KitchenPrintTemplate(SortProductsByFamily, ShowOrderId, ShowPLUCodes) values (0,0,0)");
		db.AddNotNullColumn("Pos", "KitchenPrintTemplateId", "int", 1);
		db.AddForeignKey("FK_Pos_KitchenPrintTemplateId_KitchenPrintTemplate", "Pos", "KitchenPrintTemplateId", "KitchenPrintTemplate");
	}

	static void AddPLUCodeToProduct(IDBContext db)
	{
		db.AddNullColumn("Product", "PriceLookUpCode", "nvarchar(14)");
	}
}
