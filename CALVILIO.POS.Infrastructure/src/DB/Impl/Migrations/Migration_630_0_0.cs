/*
 * Applies a batch of schema and data changes in a fixed order. Inventories gain a state and are
 * split into counts and count lines, filled from the existing inventory lines. TicketBAI send data
 * becomes a status model, and the smart-menu download template moves from order settings onto
 * Workplace. Stored Adyen card-processor settings are rewritten as agorapay settings. Steps that
 * copy data must run after the tables or columns they fill exist and before the columns they read
 * are removed. The migration counts as applied once the InventoryCount table exists.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_630_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("InventoryCount");
        }

        protected override void Up(IDBContext db)
        {
            AddPrintCancellationReasonToKitchenPrinter(db);
            IncreaseTicketAndPreparationLineNoteLength(db);
            AddInventoryCountsToInventory(db);
            AddTicketBAIDataStatuses(db);
            AddConsolidateLinesOnPrintToKitchenDisplay(db);
            AddMaxTicketAmountToWorkplace(db);
            AddRequireIdentificationCardToCustomer(db);
            FixCostPriceModeForRecipeProducts(db);
            AddStandardInvoiceQRToPrintTemplate(db);
            UpdateRdlTemplates(db);
            MoveSmartMenuPrintTemplateToWorkplace(db);
            ConvertAdyenConfigToAgoraPay(db);

        }

        private void ConvertAdyenConfigToAgoraPay(IDBContext db)
        {
            // Each row's Content is read as XML and rewritten only when its card-processor type is
            // adyen; rows of any other type are skipped unchanged.
            var settings = db.GetDataTable("select * from SettingsFile where Type = 1");
            foreach(var setting in settings.GetRows())
            {
                var contents = XDocument.Parse(setting.GetString("Content"));

                var paymentGateway = contents.XPathSelectElement($"/card-processor/add[@name='type']").Attribute("value").Value;
                if (paymentGateway != "adyen") continue;

                // The API key may be stored in a value attribute or as the element's text. The
                // attribute is tried first, and the element text, which includes CDATA content, is
                // used when it is missing.
                var apiKey = contents.XPathSelectElement($"/card-processor/add[@name='adyen.apiKey']").Attribute("value")?.Value ??
                                contents.XPathSelectElement($"/card-processor/add[@name='adyen.apiKey']").Value;
                var deviceSerial = contents.XPathSelectElement($"/card-processor/add[@name='adyen.deviceSerial']").Attribute("value").Value;
                var serviceUrl = contents.XPathSelectElement($"/card-processor/add[@name='adyen.serviceUrl']").Attribute("value").Value;

                // The new document keeps the same API key, device serial and service URL under
                // agorapay-prefixed names. The key is written as CDATA, so any characters it holds
                // need no XML escaping.
                var newContents = @$"<card-processor>
	
	<!-- Tipo de Pasarela de pago. clearone, redsys, agorapay -->
	<add name=""type"" value=""agorapay""/>

	<add name=""agorapay.apiKey""><![CDATA[
{apiKey}
	]]></add>
	<add name=""agorapay.deviceSerial"" value=""{deviceSerial}""/>
	<add name=""agorapay.serviceUrl"" value=""{serviceUrl}""/>
</card-processor>";

                // Single quotes in the XML are doubled so the text can sit inside the SQL string
                // literal. For example, it's becomes it''s.
                db.ExecuteNonQuery("update SettingsFile set Content = '{0}' where Id = {1}".F(newContents.Replace("'", "''"), setting.GetInt("Id")));
            }
        }

        /// <summary>
        /// The copy must run before the column is removed, because it reads
        /// DownloadInvoiceTemplateId from SmartMenuOrderSettings.
        /// </summary>
        private void MoveSmartMenuPrintTemplateToWorkplace(IDBContext db)
        {
            UpdateDownloadPrintTemplateInWorkplace(db);
            RemovePrintTemplateFromSmartMenuOrderSettings(db);
        }

        private void UpdateDownloadPrintTemplateInWorkplace(IDBContext db)
        {
            db.AddNullColumn("Workplace", "SmartMenuDownloadTemplateId", "int");
            // The scan-and-pay template wins when both settings have one. Left joins keep
            // workplaces that have neither, and those get null.
            db.ExecuteNonQuery(@"
update w set w.SmartMenuDownloadTemplateId = coalesce(sp.DownloadInvoiceTemplateId, tabOr.DownloadInvoiceTemplateId)
from 
	Workplace w 
	left join SmartMenuOrderSettings sp on w.ScanAndPaySettingsId = sp.Id
	left join SmartMenuOrderSettings tabOr on w.TableOrderSettingsId = tabOr.Id 
");
        }

        private void RemovePrintTemplateFromSmartMenuOrderSettings(IDBContext db)
        {
            db.RemoveColumn("SmartMenuOrderSettings", "DownloadInvoiceTemplateId");
        }

        private void UpdateRdlTemplates(IDBContext db)
        {
            db.ExecuteNonQuery(@"
update RdlTemplate set 
	HeaderContent = replace(HeaderContent, 'http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition', 'http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition'),
	FooterContent = replace(FooterContent, 'http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition', 'http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition')
");
        }

        private void AddStandardInvoiceQRToPrintTemplate(IDBContext db)
        {
            // Renaming DigitalMenuGlobalId keeps its data under a scan-and-pay specific name, next
            // to the new standard-invoice columns.
            db.AddNotNullColumn("PrintTemplate", "ShowCreateStandardInvoiceQR", "bit", false);
            db.RenameColumn("PrintTemplate", "DigitalMenuGlobalId", "ScanAndPayDigitalMenuGlobalId");
            db.AddNotNullColumn("PrintTemplate", "CreateStandardInvoiceDigitalMenuGlobaId", "nvarchar(100)", "");
        }

        private void FixCostPriceModeForRecipeProducts(IDBContext db)
        {
            // Only products whose Origin is 2 or 3 are reset to cost price mode 0; all other
            // products keep their mode.
            db.ExecuteNonQuery(@"update Product set CostPriceMode = 0 where Origin in (2, 3)");
        }

        private void AddMaxTicketAmountToWorkplace(IDBContext db)
        {
            db.AddNullColumn("Workplace", "MaxAllowedBasicInvoicePaymentAmount", "Decimal (12, 3)");
        }

        /// <summary>
        /// The order is required. The count table must exist before count lines can reference it,
        /// and the copy steps need both tables. Counts are inserted before lines because the lines
        /// join on them.
        /// </summary>
        private void AddInventoryCountsToInventory(IDBContext db)
        {
            AddStateToInventory(db);
            AddInventoryCount(db);
            AddInventoryCountLine(db);
            SetInventoryCounts(db);
            SetInventoryCountLines(db);
        }

        private void AddTicketBAIDataStatuses(IDBContext db)
        {
            // The rename keeps the old flag values, and the type change turns them into ints. Rows
            // that were sent (1) are then moved to status 4, while unsent rows stay 0.
            db.RenameColumn("TicketBAIData", "HasBeenSent", "Status");
            db.AlterColumnType("TicketBAIData", "Status", "int");
            db.ExecuteNonQuery("update TicketBAIData set Status = 4 where Status = 1");

            db.RenameColumn("TicketBAIData", "LastSendDate", "LastStatusChange");
            db.RenameColumn("TicketBAIData", "SendError", "StatusDetails");
        }

        private void AddConsolidateLinesOnPrintToKitchenDisplay(IDBContext db)
        {
            db.RenameColumn("KitchenDisplay", "ConsolidateLines", "ConsolidateLinesOnScreen");
            db.AddNotNullColumn("KitchenDisplay", "ConsolidateLinesOnPrint", "bit", false);
        }

        private void AddPrintCancellationReasonToKitchenPrinter(IDBContext db)
        {
            db.AddNotNullColumn("KitchenPrinter", "PrintCancellationReason", "bit", false);
        }


        private void IncreaseTicketAndPreparationLineNoteLength(IDBContext db)
        {
            // Both note columns get the same length, so a ticket-line note also fits the display
            // preparation item it feeds.
            db.AlterColumnType("TicketLine", "Notes", "nvarchar(800)");
            db.AlterColumnType("DisplayPreparationItem", "Notes", "nvarchar(800)");
        }

        private void AddRequireIdentificationCardToCustomer(IDBContext db)
        {
            db.AddNotNullColumn("Customer", "RequireIdentificationCard", "bit", false);
        }

        private void AddInventoryCountLine(IDBContext db)
        {
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[InventoryCountLine](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[ProductId] [int] NOT NULL,
	[ProductName] [nvarchar](120) NOT NULL,
	[ProductCostPrice] [decimal](17, 8) NULL,
	[StockUnitId] [int] NOT NULL,
	[Quantity] [decimal](12, 3) NOT NULL,
	[ActualStockInSaleUnit] [decimal](12, 3) NOT NULL,
	[InventoryCountId] [int] NULL,
	[InventoryCountLineIndex] [int] NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");
            db.AddForeignKey("FK_InventoryCountLine_InventoryCountId_InventoryCount", "InventoryCountLine", "InventoryCountId", "InventoryCount");
            db.AddForeignKey("FK_InventoryCountLine_StockUnitId_UnitOfMeasurement", "InventoryCountLine", "StockUnitId", "UnitOfMeasurement");
        }

        private void AddInventoryCount(IDBContext db)
        {
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[InventoryCount](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](255) NOT NULL,
	[InventoryId] [int] NULL,
	[InventoryCountIndex] [int] NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");
            db.AddForeignKey("FK_InventoryCount_InventoryId_Inventory", "InventoryCount", "InventoryId", "Inventory");
        }

        private void AddStateToInventory(IDBContext db)
        {
            // Existing inventories all get State 1 through the column default.
            db.AddNotNullColumn("Inventory", "State", "int", 1);
        }

        private void SetInventoryCounts(IDBContext db)
        {
            // Every existing inventory gets exactly one count, named 'Conteo' with index 0. The
            // line copy therefore matches each inventory to a single count and copies each line
            // once.
            db.ExecuteNonQuery(@"
INSERT INTO InventoryCount (Name, InventoryId, InventoryCountIndex) 
SELECT 'Conteo' as Name, Id as InventoryId, 0 as InventoryCountIndex from Inventory
");
        }

        private void SetInventoryCountLines(IDBContext db)
        {
            // Quantity is the stock in sale units times the unit's UnitToBaseFactor. For example,
            // 2.5 with a factor of 1000 gives 2500. The inner joins drop any inventory line whose
            // inventory, count or unit of measurement is not found.
            db.ExecuteNonQuery(@"
INSERT INTO InventoryCountLine (ProductId, ProductName, ProductCostPrice, StockUnitId, Quantity, ActualStockInSaleUnit, InventoryCountId, InventoryCountLineIndex)
SELECT
	il.ProductId,
	il.ProductName,
	il.ProductCostPrice,
	il.StockUnitId,
	il.ActualStockInSaleUnit * uom.UnitToBaseFactor as Quantity,
	il.ActualStockInSaleUnit,
	ic.Id as InventoryCountId,
	il.InventoryLineIndex as InventoryCountLineIndex
FROM 
	InventoryLine il
	INNER JOIN Inventory i ON il.InventoryId = i.Id
	INNER JOIN InventoryCount ic ON ic.InventoryId = i.Id
	INNER JOIN UnitOfMeasurement uom ON il.StockUnitId = uom.Id
");
        }
    }
}
