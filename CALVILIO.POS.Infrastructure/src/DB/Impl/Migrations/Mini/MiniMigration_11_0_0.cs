/*
 * Schema migration that adds notes and an optional price list to Customer, a ConsolidateLines flag
 * to PrintTemplate, and a StockRange table. StockRange takes over the per-product minimum and
 * maximum stock, with optional size and color.
 */
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.NHUtils;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
    public class MiniMigration_11_0_0 : MiniMigration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Customer", "Notes");
        }

        protected override void Up(IDBContext db)
        {
            AddNotesToCustomers(db);
            AddPriceListToCustomers(db);
            AddMaxAndMinStockBySizeAndColor(db);
            AddConsolidateLinesToPrintTemplate(db);
        }

        private void AddConsolidateLinesToPrintTemplate(IDBContext db)
        {
            // Existing templates receive the value true.
            db.AddNotNullColumn("PrintTemplate", "ConsolidateLines", "SMALLINT", true);
        }

        private void AddPriceListToCustomers(IDBContext db)
        {
            db.AddNullColumn("Customer", "PriceListId", "INTEGER");
            db.AddForeignKey("FK_Customer_PriceListId_PriceList".ToFirebirdForeignKey(), "Customer", "PriceListId", "PriceList");
        }

        private void AddNotesToCustomers(IDBContext db)
        {
            // BLOB SUB_TYPE 1 is Firebird's text blob, so notes have no fixed length limit.
            db.AddNullColumn("Customer", "Notes", "BLOB SUB_TYPE 1");
            db.AddNotNullColumn("Customer", "ShowNotes", "SMALLINT", false);
        }

        private void AddMaxAndMinStockBySizeAndColor(IDBContext db)
        {
            // Each row holds a stock range for a product, optionally narrowed to a size or color.
            // StockRangeIndex orders a product's rows.
            db.ExecuteNonQuery(@"
create table StockRange (
	ProductId INTEGER not null,
	MinStock DECIMAL(12, 3) not null,
	MaxStock DECIMAL(12, 3) not null,
	SizeId INTEGER,
	ColorId INTEGER,
	StockRangeIndex INTEGER not null)");

            db.AddForeignKey("FK_StockRange_SizeId_Size".ToFirebirdForeignKey(), "StockRange", "SizeId", "Size");
            db.AddForeignKey("FK_StockRange_ColorId_Color".ToFirebirdForeignKey(), "StockRange", "ColorId", "Color");
            db.AddForeignKey("FK_StockRange_ProductId_Product".ToFirebirdForeignKey(), "StockRange", "ProductId", "Product");

            // Copies each product's current limits into a row with no size or color and index 0.
            // This must run before the Product columns are removed below, or the values are lost.
            db.ExecuteNonQuery(@"
insert into StockRange(ProductId, SizeId, ColorId, MinStock, MaxStock, StockRangeIndex) 
select Id, null, null, MinStock, MaxStock, 0 
from Product");

            db.RemoveColumn("Product", "MinStock");
            db.RemoveColumn("Product", "MaxStock");

        }
    }
}
