/*
 * Creates Allergen, whose names are unique, and ProductAllergen, which pairs products with
 * allergens; HasBeenApplied looks only for Allergen.
 */
using CALVILIO.POS.Common.Localization;



namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_504_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("Allergen");
		}

		protected override void Up(IDBContext db)
		{
			AddAllergenTable(db);
			AddProductAllergenTable(db);
		}

		private void AddProductAllergenTable(IDBContext db)
		{
			// The composite primary key lets each pair of product and allergen appear only once.
			db.ExecuteNonQuery(@"
CREATE TABLE [ProductAllergen](
	[ProductId] [int] NOT NULL,
	[AllergenId] [int] NOT NULL,
PRIMARY KEY 
(
	[ProductId] ASC,
	[AllergenId] ASC
))");
		}

		private void AddAllergenTable(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [Allergen](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](200) NOT NULL,
	[ImageId] [uniqueidentifier] NOT NULL,
PRIMARY KEY ([Id] ASC),
UNIQUE NONCLUSTERED ([Name] ASC))
");
		}
	}
}
