/*
 * Creates the DigitalMenu and DigitalMenuCategory tables, seeds a default list of localized
 * allergens with their images when none exist, and gives every product that has no
 * ProductDataSheet row a blank one. HasBeenApplied checks only for the DigitalMenu table. Up runs
 * three steps in order: schema first, then allergen seed data, then the data-sheet backfill.
 */
using System;
using Microsoft.Data.SqlClient;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_505_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("DigitalMenu");
        }

        protected override void Up(IDBContext db)
        {
            AddDigitalMenuTable(db);
            AddDefaultAllergens(db);
            AddProductDataSheetToMissingMenus(db);
        }

        private void AddDefaultAllergens(IDBContext db)
        {
            // Seeding happens only when Allergen has no rows at all, so any existing list, even a
            // partial one, is left untouched and nothing is duplicated. Otherwise fourteen
            // allergens are inserted.
            if (Convert.ToInt32(db.ExecuteScalar("select count(*) from Allergen")) == 0)
            {
                // Each name comes from the localization resources, and the second argument is the
                // fixed image key looked up under the allergens group.
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_CEREALS_ALLERGEN), "wheat");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_CRUSTACEANS_ALLERGEN), "crustacean");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_EGGS_ALLERGEN), "eggs");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_FISH_ALLERGEN), "fish");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_PEANUTS_ALLERGEN), "peanut");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_SOY_ALLERGEN), "soya");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_MILK_ALLERGEN), "milk");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_TREE_NUTS_ALLERGEN), "treenut");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_CELERY_ALLERGEN), "celery");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_MUSTARD_ALLERGEN), "mustard");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_SESAME_ALLERGEN), "sesame");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_SULPHITE_ALLERGEN), "sulphite");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_LUPINS_ALLERGEN), "lupin");
                InsertAllergen(db, Localize.Text(Const.DEFAULT_DATA_LOADER_MOLLUSKS_ALLERGEN), "molluscs");
            }
        }

        private void InsertAllergen(IDBContext db, string allergenName, string imageName)
        {
            byte[] imageContent = SampleImages.GetImageContent("allergens", imageName);
            // With no image content, no Image row is written and the allergen row stores
            // Guid.Empty as its ImageId. Otherwise a fresh Guid links the two rows.
            var imageId = imageContent.Length == 0 ? global::System.Guid.Empty : global::System.Guid.NewGuid();
            if (imageContent.Length != 0)
            {
                db.WithCommand(@"
	insert into Image(Id, Content) values(@id, @content)", c =>
                {
                    var cmd = (SqlCommand)c;
                    cmd.Parameters.AddWithValue("@id", imageId);
                    cmd.Parameters.AddWithValue("@content", imageContent);
                    cmd.ExecuteNonQuery();
                });
            }
            // This runs for every allergen, with or without an image, so the name is always
            // inserted.
            db.WithCommand(@"
insert into Allergen(Name, ImageId) values(@name, @imageId)", c =>
            {
                var cmd = (SqlCommand)c;
                cmd.Parameters.AddWithValue("@name", allergenName);
                cmd.Parameters.AddWithValue("@imageId", imageId);
                cmd.ExecuteNonQuery();
            });
        }

        private void AddDigitalMenuTable(IDBContext db)
        {
            // Name and GlobalId are each unique across menus. PriceListId is nullable and gets no
            // foreign key here.
            db.ExecuteNonQuery(@"
CREATE TABLE [DigitalMenu](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[GlobalId] [nvarchar](100) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[Description] [text] NOT NULL,
	[HeaderImage] [varbinary](max) NOT NULL,
	[StyleBackColor] [nvarchar](10) NOT NULL,
	[PriceListId] [int] NULL,
PRIMARY KEY ([Id]),
UNIQUE ([Name]),
UNIQUE ([GlobalId]))
");

            // The key on (DigitalMenuId, CategoryIndex) allows one category per position within a
            // menu, but nothing stops the same category from appearing at two indexes.
            db.ExecuteNonQuery(@"
CREATE TABLE [DigitalMenuCategory](
	[DigitalMenuId] [int] NOT NULL,
	[CategoryId] [int] NOT NULL,
	[CategoryIndex] [int] NOT NULL,
PRIMARY KEY ([DigitalMenuId] ASC, [CategoryIndex] ASC))");

            // Both foreign keys are added only after the referencing table exists, because each
            // needs its referenced table in place.
            db.AddForeignKey("FK_DigitalMenuCategory_CategoryId_Category", "DigitalMenuCategory", "CategoryId",
                "Category");
            db.AddForeignKey("FK_DigitalMenuCategory_DigitalMenuId_DigitalMenu", "DigitalMenuCategory",
                "DigitalMenuId", "DigitalMenu");
        }
        
        private void AddProductDataSheetToMissingMenus(IDBContext db)
        {
            // Backfills one data sheet for each product that has none, copying the product's
            // DeletionDate and using blank text and a fixed image id. Products that already have a
            // sheet are skipped.
            db.ExecuteNonQuery(@"
insert into ProductDataSheet(DeletionDate, [Text], ImageId, ProductId)
select DeletionDate, '',  '00000000-0000-0000-0000-000000000000', Id from Product where Id not in (select ProductId from ProductDataSheet)");
        }        
    }
}
