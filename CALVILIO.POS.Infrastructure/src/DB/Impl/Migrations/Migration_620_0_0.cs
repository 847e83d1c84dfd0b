/*
 * Extends TicketBAI workplace settings, lets sale-format prices carry their own VAT id, links
 * products to a stock product and turns product stock control from a flag into an integer mode. It
 * also updates the report namespace in stored RDL headers and footers. The migration counts as
 * applied once the additional-epigraph table exists.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_620_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("TicketBAIAdditionalEpigraph");
        }

        protected override void Up(IDBContext db)
        {
            AddAcceptPaymentCriteriaToTicketBAISettings(db);
            AddAdditionalEpigraphsToTicketBAISettings(db);
            AddSpecificVatIdToSaleFormatPrice(db);
            UpdateRdlTemplates(db);
            AddStockProductToProduct(db);
            RenameHasStockControlToStockControlModeInProduct(db);
        }

        private void UpdateRdlTemplates(IDBContext db)
        {
            // Plain text replacement in both header and footer content swaps the report-definition
            // namespace URI for the newer schema. Running it again changes nothing once no old URI
            // remains.
            db.ExecuteNonQuery(@"
update RdlTemplate set 
	HeaderContent = replace(HeaderContent, 'http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition', 'http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition'),
	FooterContent = replace(FooterContent, 'http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition', 'http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition')
");
        }

        private void RenameHasStockControlToStockControlModeInProduct(IDBContext db)
        {
            // The rename keeps the existing values, and the type change then widens them from the
            // flag to an int. Former flag values become 0 or 1 in the new mode column.
            db.RenameColumn("Product", "HasStockControl", "StockControlMode");
            db.AlterColumnType("Product", "StockControlMode", "int not null");
        }

        private void AddStockProductToProduct(IDBContext db)
        {
            db.AddNullColumn("Product", "StockProductId", "int");
            // Self-referencing key: StockProductId must name another Product row or stay null.
            db.AddForeignKey("FK_Product_StockProductId_Product", "Product", "StockProductId", "Product");
        }

        private void AddSpecificVatIdToSaleFormatPrice(IDBContext db)
        {
            db.AddNullColumn("SaleFormatPrice", "SpecificVatId", "int");
        }

        private void AddAdditionalEpigraphsToTicketBAISettings(IDBContext db)
        {
            // The primary key covers all three columns, so a workplace and category may hold many
            // epigraphs but not the same epigraph twice.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[TicketBAIAdditionalEpigraph](
	[WorkplaceId] [int] NOT NULL,
	[CategoryId] [int] NOT NULL,
	[Epigraph] [nvarchar](255) NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[WorkplaceId] ASC,
	[CategoryId] ASC,
	[Epigraph] ASC
))");
            // The foreign keys are added after the table exists because they refer to its columns.
            db.AddForeignKey("FK_TicketBAIAdditionalEpigraph_WorkplaceId_Workplace", "TicketBAIAdditionalEpigraph", "WorkplaceId", "Workplace");
            db.AddForeignKey("FK_TicketBAIAdditionalEpigraph_CategoryId_Category", "TicketBAIAdditionalEpigraph", "CategoryId", "Category");
        }

        private void AddAcceptPaymentCriteriaToTicketBAISettings(IDBContext db)
        {
            db.AddNotNullColumn("Workplace", "TicketBAIAcceptPaymentCriteria", "bit", false);
        }
    }
}
