using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_509_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // This migration counts as applied once the column is gone, so the removal must stay
            // the step that happens.
            return !db.ExistsColumn("PreparationType", "ShowInKitchenDisplays");
        }

        protected override void Up(IDBContext db)
        {
            // The column removal comes first, and if a later step fails, the rerun check already
            // reports this migration as applied.
            RemoveShowInKitchenDisplaysFromPreparationType(db);
            AddUnitIndexColumnToSytemUnits(db);
            AddPrintSalesOrderInfoToKitchenPrinter(db);
            AddAllergensForeignKeys(db);
            AddProductTagTable(db);
            // Runs after the ProductTag tables are created, but every column in them is int,
            // uniqueidentifier or nvarchar, so they are never converted.
            ConvertTextColumnsToNVarcharMax(db);
            AddPriorityColumnToSaleCenter(db);
            AddPriorityColumnToMap(db);
            AddNullButtonsToSmarphone(db);
        }

        private void AddNullButtonsToSmarphone(IDBContext db)
        {
            // Positions 0 to 23 are filled for each profile of type 1.
            for (int i = 0; i < 24; i++)
            {
                InsertNullButton(db, i);
            }
        }

        private void InsertNullButton(IDBContext db, int position)
        {
            // Positions that are already taken are skipped, so running this again adds nothing and
            // the buttons set by users stay in place.
            db.ExecuteNonQuery(@"
					insert into DisplayProfileCommonAction(DisplayProfileId, ActionButtonId, ""Position"")
					select distinct dp.Id, '{0}', {1} 
					from DisplayProfile dp
					where dp.Type = 1 and not exists (select 1 from DisplayProfileCommonAction where DisplayProfileId = dp.Id and ""Position"" = {1})".F("{ACA17932-E0EF-4313-A193-A186B8381BB3}", position));
        }

        private void ConvertTextColumnsToNVarcharMax(IDBContext db)
        {
            // Every dbo column of type text is converted, including those created by earlier
            // migrations such as DigitalMenu.Description and FooterText.
            foreach (var row in db.GetDataTable("select TABLE_NAME, COLUMN_NAME from INFORMATION_SCHEMA.COLUMNS where DATA_TYPE = 'text' and TABLE_SCHEMA = 'dbo'").GetRows())
            {
                var tableName = Convert.ToString(row["TABLE_NAME"]);
                var columnName = Convert.ToString(row["COLUMN_NAME"]);
                db.AlterColumnType(tableName, columnName, "nvarchar(max)");
            }
        }
        
        private void AddPriorityColumnToMap(IDBContext db)
        {
            db.AddNotNullColumn("Map", "Priority", "int", 0);
        }

        private void AddPriorityColumnToSaleCenter(IDBContext db)
        {
            db.AddNotNullColumn("SaleCenter", "Priority", "int", 0);
        }

        private void AddAllergensForeignKeys(IDBContext db)
        {
            // Esto se pone aca, pero lo correcto seria haberlo creado en un script al mismo tiempo que se creaba la tabla.
            // El problema es que cuando se ingresó este mismo tema, otra persona estaba haciendo cambios sobre otras tablas y el SQL scripter no me lo genero preciso.
            // La infraestructura de scripter está manteniendo las tablas que da por creadas, así que como las que daba por creadas ya existian como ProductItem, 
            // directamente no generaba nada.
            // La solución es generar las FKs aca en esta migracion y así queda incluido en la build
            if (Convert.ToInt32(db.ExecuteScalar("SELECT count(*) FROM sys.foreign_keys WHERE parent_object_id = OBJECT_ID('ProductAllergen')")) == 0)
            {
                db.AddForeignKey("FK_ProductAllergen_AllergenId_Allergen", "ProductAllergen", "AllergenId", "Allergen");
                db.AddForeignKey("FK_ProductAllergen_ProductId_Product", "ProductAllergen", "ProductId", "Product");
            }
        }

        private void AddProductTagTable(IDBContext db)
        {
            // Ver AddAllergensForeignKeys
            db.ExecuteNonQuery(@"
CREATE TABLE [ProductTags](
	[ProductId] [int] NOT NULL,
	[ProductTagId] [int] NOT NULL,
PRIMARY KEY 
(
	[ProductId] ASC,
	[ProductTagId] ASC
))");

            db.ExecuteNonQuery(@"
CREATE TABLE [ProductTag](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](200) NOT NULL,
	[ImageId] [uniqueidentifier] NOT NULL,
PRIMARY KEY ([Id] ASC),
UNIQUE NONCLUSTERED ([Name] ASC))
");
            db.AddForeignKey("FK_ProductTags_ProductId_Product", "ProductTags", "ProductId", "Product");
            db.AddForeignKey("FK_ProductTags_ProductTagId_ProductTag", "ProductTags", "ProductTagId", "ProductTag");
        }

        private void AddPrintSalesOrderInfoToKitchenPrinter(IDBContext db)
        {
            db.AddNotNullColumn("KitchenPrinter", "PrintSalesOrderInfo", "bit", true);
        }

        private void AddUnitIndexColumnToSytemUnits(IDBContext db)
        {
            db.AddNullColumn("UnitOfMeasurement", "UnitIndex", "int");
            // UnitIndex counts from zero inside each measurement system in Id order. For example,
            // units with Ids 4, 9 and 12 in one system get 0, 1 and 2.
            db.ExecuteNonQuery(@"
with UnitOfMeasurementIndexes as (
   select Id, (ROW_NUMBER() OVER (PARTITION BY SystemOfMeasurementId ORDER BY Id)) - 1 AS RowIndex
   from UnitOfMeasurement
)
update UnitOfMeasurement
set UnitOfMeasurement.UnitIndex = oumIndex.RowIndex
from UnitOfMeasurement uom inner join UnitOfMeasurementIndexes oumIndex on uom.Id = oumIndex.Id
");
        }

        private void RemoveShowInKitchenDisplaysFromPreparationType(IDBContext db)
        {
            db.RemoveColumn("PreparationType", "ShowInKitchenDisplays");
        }
    }
}
