/*
 * Runs a series of schema changes and data backfills: kitchen displays, workplace print templates,
 * display profiles, order settings, external document info, POS device columns, product recipe
 * units, production lines, addin roles and business-day indices. HasBeenApplied looks for the
 * WorkplaceAdditionalPrintTemplates table, which Up creates in its second step. Most helpers touch
 * separate tables. AdjustProductionLines is the exception in ordering: it must alter and add
 * columns before its two updates write nulls and fill the new StockUnitId.
 */
using System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_810_0_0 : Migration
{
    protected override bool HasBeenApplied(IDBContext db)
    {
        return db.ExistsTable("WorkplaceAdditionalPrintTemplates");
    }

    protected override void Up(IDBContext db)
    {
        AddVisualizationModeToKitchenDisplay(db);
        AddAdditionalWorkplacePrintTemplates(db);
        AddNumberOfTicketLinesToActionDisplayProfile(db);
        AddMaxOrderDaysToSmartMenuOrderSettings(db);
        AddDocumentExternalInfoToSalesOrder(db);
        AddDocumentExternalInfoToDeliveryNote(db);
        FixPosTable(db);
        AddRecipeUnitToProduct(db);
        AdjustProductionLines(db);
        AddAdditionModeToAddinRole(db);
        AddBusinessDayIndices(db);
    }


    private void AddBusinessDayIndices(IDBContext db)
    {
        // Adds single-column BusinessDay indices on Invoice and DeliveryNote.
        db.CreateIndex("IDX_INVOICE_BUSINESS_DAY", "Invoice", ["BusinessDay"]);
        db.CreateIndex("IDX_DELIVERY_NOTE_BUSINESS_DAY", "DeliveryNote", ["BusinessDay"]);
    }

    private void AddAdditionModeToAddinRole(IDBContext db)
    {
        // Existing addin roles receive 0 in the new not-null column.
        db.AddNotNullColumn("AddinRole", "AdditionMode", "int", 0);
    }

    private void FixPosTable(IDBContext db)
    {
        // Makes the scale and display port settings nullable, so a POS row can leave these devices
        // without values.
        db.AlterColumnType("Pos", "ScaleEnabled", "bit null");
        db.AlterColumnType("Pos", "ScalePortName", "nvarchar(25) null");
        db.AlterColumnType("Pos", "ScalePortBaudRate", "int null");
        db.AlterColumnType("Pos", "ScalePortDataBits", "int null");
        db.AlterColumnType("Pos", "ScalePortParity", "int null");
        db.AlterColumnType("Pos", "ScalePortStopBits", "int null");
        db.AlterColumnType("Pos", "ScalePortHandshake", "int null");

        db.AlterColumnType("Pos", "DisplayType", "int null");
        db.AlterColumnType("Pos", "ScreenImageId", "uniqueidentifier null");       
        db.AlterColumnType("Pos", "DisplayPortName", "nvarchar(25) null");
        db.AlterColumnType("Pos", "DisplayPortBaudRate", "int null");
        db.AlterColumnType("Pos", "DisplayPortDataBits", "int null");
        db.AlterColumnType("Pos", "DisplayPortParity", "int null");
        db.AlterColumnType("Pos", "DisplayPortStopBits", "int null");
        db.AlterColumnType("Pos", "DisplayPortHandshake", "int null");
    }

    private void AddDocumentExternalInfoToSalesOrder(IDBContext db)
    {
        // The link is nullable, so existing sales orders have no external info until one is
        // assigned.
        db.AddNullColumn("SalesOrder", "DocumentExternalInfoId", "int");
        db.AddForeignKey("FK_SalesOrder_DocumentExternalInfoId_DocumentExternalInfo", "SalesOrder", "DocumentExternalInfoId", "DocumentExternalInfo");
    }

    private void AddDocumentExternalInfoToDeliveryNote(IDBContext db)
    {
        db.AddNullColumn("DeliveryNote", "DocumentExternalInfoId", "int");
        db.AddForeignKey("FK_DeliveryNote_DocumentExternalInfoId_DocumentExternalInfo", "DeliveryNote", "DocumentExternalInfoId", "DocumentExternalInfo");
    }

    private void AdjustProductionLines(IDBContext db)
    {
        // Renames the foreign key to match the production unit column it constrains. The next two
        // lines make ProductionUnitId and QuantityInProductionUnit nullable; the second update
        // below writes null into both, which would be rejected while they were not null.
        db.RenameConstraint("FK_ProductionLine_PurchaseUnitId_UnitOfMeasurement", "FK_ProductionLine_ProductionUnitId_UnitOfMeasurement");
        db.AlterColumnType("ProductionLine", "ProductionUnitId", "int null");
        db.AlterColumnType("ProductionLine", "QuantityInProductionUnit", "decimal(12,3) null");
        db.AddNullColumn("ProductionLine", "StockUnitId", "int");
        // Renames the summed quantity column in place, so its values carry over as the stock unit
        // quantity.
        db.RenameColumn("ProductionLine", "TotalQuantityInSaleUnits", "QuantityInStockUnit");

        // Lines without an OwnerId take their stock unit from the production unit and keep their
        // production fields.
        db.ExecuteNonQuery("update ProductionLine set StockUnitId = ProductionUnitId where OwnerId is null");
        // Lines with an OwnerId lose their production unit and quantity. SQL Server evaluates the
        // right-hand side against the pre-update row, so StockUnitId still receives the old
        // ProductionUnitId even though the same statement sets that column to null.
        db.ExecuteNonQuery("update ProductionLine set ProductionUnitId = null, QuantityInProductionUnit = null, StockUnitId = ProductionUnitId where OwnerId is not null");
    }

    private void AddRecipeUnitToProduct(IDBContext db)
    {
        // The column is backfilled before the foreign key is added. Products with Origin 2 or 3
        // copy their StockUnitId; all others stay null.
        db.AddNullColumn("Product", "RecipeUnitId", "int");
        db.ExecuteNonQuery("update Product set RecipeUnitId = StockUnitId where Origin in (2,3)");
        db.AddForeignKey("FK_Product_RecipeUnitId_UnitOfMeasurement", "Product", "RecipeUnitId", "UnitOfMeasurement");
    }

    private void AddMaxOrderDaysToSmartMenuOrderSettings(IDBContext db)
    {
        db.AddNullColumn("SmartMenuOrderSettings", "MaxOrderDays", "int");
        // Settings whose Type is '1' or '2' get a seven-day limit; other rows stay null.
        db.ExecuteNonQuery("update SmartMenuOrderSettings set MaxOrderDays = 7 where [Type] in ('1', '2')");
    }

    private void AddAdditionalWorkplacePrintTemplates(IDBContext db)
    {
        // The composite key means a template can be attached to a given workplace at most once.
        db.ExecuteNonQuery(@"
CREATE TABLE [WorkplaceAdditionalPrintTemplates](
	[WorkplaceId] [int] NOT NULL,
	[TemplateId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[WorkplaceId] ASC,
	[TemplateId] ASC
))");
        db.AddForeignKey("FK_WorkplaceAdditionalPrintTemplates_TemplateId_PrintTemplate", "WorkplaceAdditionalPrintTemplates", "TemplateId", "PrintTemplate");
        db.AddForeignKey("FK_WorkplaceAdditionalPrintTemplates_WorkplaceId_Workplace", "WorkplaceAdditionalPrintTemplates", "WorkplaceId", "Workplace");
    }

    private void AddVisualizationModeToKitchenDisplay(IDBContext db)
    {
        // Skips the step when the column already exists; otherwise existing displays get Classic
        // as the not-null default.
        if (!db.ExistsColumn("KitchenDisplay", "VisualizationMode"))
        {
            db.AddNotNullColumn("KitchenDisplay", "VisualizationMode", "int", KitchenDisplayVisualizationMode.Classic);
        }
    }
        
    private void AddNumberOfTicketLinesToActionDisplayProfile(IDBContext db)
    {        
        db.AddNullColumn("DisplayProfile", "NumberOfTicketLines", "int");
        // Only profiles of Type 1 get one ticket line; the others stay null.
        db.ExecuteNonQuery("UPDATE DisplayProfile SET NumberOfTicketLines = 1 WHERE Type = 1");        
    }
}
