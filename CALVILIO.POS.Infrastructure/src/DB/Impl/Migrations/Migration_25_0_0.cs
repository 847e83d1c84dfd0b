/*
 * Adds menu support. Products get a Type code, a new MenuGroup table ties a menu product to a
 * category of selectable items, and ticket lines and their add-ins gain group and type columns.
 * Ticket lines also gain an owner reference to another line. The migration is judged applied once
 * MenuGroup exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_25_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("MenuGroup");
        }

        protected override void Up(IDBContext db)
        {
            AddMenuTypeToProduct(db);
            AddMenuGroups(db);
            AddShowMenuLinesToPrintTemplate(db);
            AddMenuColumnsToTicketLineTable(db);
            AddMenuColumnsToTicketLineAddinTable(db);
        }

        private void AddMenuTypeToProduct(IDBContext db)
        {
            // Existing products get the type code "P".
            db.AddNotNullColumn("Product", "Type", "nvarchar(5)", "P");
        }

        private void AddMenuGroups(IDBContext db)
        {
            // The primary key (ProductId, MenuGroupIndex) lets a product hold an ordered list of
            // groups; each index may appear once per product.
            db.ExecuteNonQuery(@"
create table MenuGroup (
        ProductId INT not null,
       Name NVARCHAR(120) not null,
       PreparationOrder INT not null,
       MaxItems INT not null,
       ItemsCategoryId INT not null,
       MenuGroupIndex INT not null,
       primary key (ProductId, MenuGroupIndex))");

            // Both foreign keys are added after the table exists; each takes a constraint name,
            // table, column and referenced table.
            db.AddForeignKey("FK_MENU_GROUP_ITEMS_CATEGORY_ID_CATEGORY", "MenuGroup", "ItemsCategoryId", "Category");
            db.AddForeignKey("FK_MENU_GROUP_PRODUCT_ID_PRODUCT", "MenuGroup", "ProductId", "Product");
        }

        private void AddShowMenuLinesToPrintTemplate(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowMenuLines", "bit", false);
        }

        private void AddMenuColumnsToTicketLineTable(IDBContext db)
        {
            db.AddNotNullColumn("TicketLine", "GroupName", "nvarchar(120)", "");
            db.AddNotNullColumn("TicketLine", "Type", "int", 0);
            // OwnerId is nullable and refers back to TicketLine, so a line can point to another
            // line or to none.
            db.AddNullColumn("TicketLine", "OwnerId", "int");
            db.AddForeignKey("FK_TicketLine_OwnerId_TicketLine", "TicketLine", "OwnerId", "TicketLine");
        }

        private void AddMenuColumnsToTicketLineAddinTable(IDBContext db)
        {
            db.AddNotNullColumn("TicketLineAddin", "GroupName", "nvarchar(120)", "");
            db.AddNotNullColumn("TicketLineAddin", "Type", "int", 0);
        }
    }
}
