/*
 * Adds saved report views, links removed ingredients to a sale format, adds product-list limits
 * and stock-transfer category tags to WebAdmin, stores a target selection on pack strategies and
 * allows at most one data sheet per product.
 */
using CALVILIO.POS.Common.Offers;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_800_0_0 : Migration
{
	/// <summary>
	/// SaleFormatId on TicketLineRemovedIngredient is the applied marker, added in the second step
	/// of Up.
	/// </summary>
	protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn("TicketLineRemovedIngredient", "SaleFormatId");

	protected override void Up(IDBContext db)
	{
		this.AddReportViews(db);
		this.AddSaleFormatToRemovedIngredients(db);
		this.AddIncludeProductPricesAndMaxProductsToWebAdmin(db);
		this.AddStockTransfersCategoryTags(db);
		this.AddTargetSelectionToPackStrategy(db);
		this.AddUniqueToProductDataSheet(db);
	}

	void AddStockTransfersCategoryTags(IDBContext db)
	{
		// The composite key lets each tag appear only once per WebAdmin.
		db.ExecuteNonQuery(@"create table WebAdminStockTransfersCategoryTags(
	WebAdminId int NOT NULL,
	Tag nvarchar(120) NOT NULL,
	primary key (WebAdminId, Tag)
)");
		db.AddForeignKey("FK_WebAdminStockTransfersCategoryTags_WebAdminId_WebAdmin", "WebAdminStockTransfersCategoryTags", "WebAdminId", "WebAdmin");
	}

	void AddTargetSelectionToPackStrategy(IDBContext db)
	{
		// Existing pack strategies get OfferCandidates.MostExpensive as their stored value.
		db.AddNotNullColumn("PackStrategy", "TargetSelection", "int", OfferCandidates.MostExpensive);
	}

	void AddUniqueToProductDataSheet(IDBContext db)
	{
		// Fails if any ProductId already appears twice in ProductDataSheet.
		db.ExecuteNonQuery("ALTER TABLE [dbo].[ProductDataSheet] ADD UNIQUE NONCLUSTERED ([ProductId] ASC)");
	}

	void AddReportViews(IDBContext db)
	{
		// Views are keyed by report and name, so two views of the same report cannot share a name.
		db.ExecuteNonQuery(@"
CREATE TABLE [ReportView](
		[ReportId] [nvarchar](200) NOT NULL,
		[Name] [nvarchar](200) NOT NULL,
		[JsonConfiguration] [nvarchar](max) NOT NULL,
		[IsDefault] [bit] NOT NULL,
		CONSTRAINT [PK_ReportView] PRIMARY KEY CLUSTERED ([ReportId] ASC,[Name] ASC)
	)");
	}

	void AddSaleFormatToRemovedIngredients(IDBContext db)
	{
		db.RenameColumn("TicketLineRemovedIngredient", "ProductName", "SaleFormatName");
		// Rows start at 0; the update then sets the Id of the base sale format of the ingredient's
		// product, and ingredients whose product has no base format keep 0.
		db.AddNotNullColumn("TicketLineRemovedIngredient", "SaleFormatId", "int",0);

		db.ExecuteNonQuery(@"
update ri set ri.SaleFormatId = sf.Id 
from TicketLineRemovedIngredient ri inner join SaleFormat sf on ri.ProductId = sf.ProductId and sf.IsBase = 1 
");
	}

	void AddIncludeProductPricesAndMaxProductsToWebAdmin(IDBContext db)
	{
		db.AddNotNullColumn("WebAdmin", "MaxProductsInProductList", "int", 20000);
		db.AddNotNullColumn("WebAdmin", "IncludePricesInProductList", "bit", true);
    }
}
