/*
 * Adds size and color support across products, stock, purchase, ticket and preparation tables,
 * plus several smaller schema changes, as one migration step. HasBeenApplied reports the migration
 * as done once the Size table exists, and Up calls each private step once in a fixed order.
 * Besides new columns and foreign keys, one step rewrites card-processor settings XML stored in
 * SettingsFile rows. Another backfills comma-separated barcode and category summaries on Product
 * and installs a Category trigger that keeps the category summary current.
 */
using System.Data;
using System.Xml.Linq;
using System.Xml.XPath;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_730_0_0 : Migration
	{
		 protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("Size");
        }

        /// <summary>
        /// Apart from the calls grouped inside AddSizeAndColors, no two steps here touch the same
        /// table, so their relative order does not matter.
        /// </summary>
        protected override void Up(IDBContext db)
        {
			AddShowUrlInEmbeddedViewerToCustomActionButtons(db);
			AddSizeAndColors(db);
			AddProcessedDateToPurchaseDocuments(db);
			AddDocumentExternalInfo(db);
			AddCurrencyToAgoraPayments(db);
			AddSourceGlobalIdToAuditEvent(db);
			AddBlockerPosToTicket(db);
		}

		/// <summary>
		/// A plain nullable int with no foreign key, so existing tickets get NULL and values are
		/// not checked against any table.
		/// </summary>
		private void AddBlockerPosToTicket(IDBContext db)
		{
			db.AddNullColumn("Ticket", "BlockerPosId", "int");
		}

		/// <summary>
		/// The column added is ParentTicketGlobalId, and existing audit events get NULL in it.
		/// </summary>
		private void AddSourceGlobalIdToAuditEvent(IDBContext db)
		{
			db.AddNullColumn("AuditEvent", "ParentTicketGlobalId", "uniqueidentifier");
		}

		/// <summary>
		/// Rewrites each Type 1 SettingsFile row whose card-processor type matches. The whole XML
		/// is rebuilt from a fixed template that carries over the key, device serial, service URL
		/// and printer flag and adds a fixed EUR currency entry. Any other entries in the old XML
		/// are not carried into the new content.
		/// </summary>
		private void AddCurrencyToAgoraPayments(IDBContext db)
		{
			var table = db.GetDataTable("select * from SettingsFile where Type = 1");
			foreach (DataRow row in table.GetRows())
			{
				var content = row.GetString("Content");

				// Content must be well-formed XML, or XDocument.Parse throws and the migration
				// stops at that row.
				var document = XDocument.Parse(content);
				var apiKeyElement = document.XPathSelectElement("/card-processor/add[@name='type']");
				// Rows for any other processor type are left unchanged.
				if(apiKeyElement.Attribute("value").Value != "agorapay")
					continue;

				// The key may be stored as a value attribute or as the element's text, such as the
				// CDATA block written below. The attribute wins when present, and otherwise the
				// element text, including the whitespace around it, is used.
				var apiKey = document.XPathSelectElement("/card-processor/add[@name='agorapay.apiKey']").Attribute("value")?.Value ?? document.XPathSelectElement("/card-processor/add[@name='agorapay.apiKey']").Value;
				var deviceSerial = document.XPathSelectElement("/card-processor/add[@name='agorapay.deviceSerial']").Attribute("value").Value;
				var serviceUrl = document.XPathSelectElement("/card-processor/add[@name='agorapay.serviceUrl']").Attribute("value").Value;
				// The printer flag is optional, so a missing element or attribute falls back to
				// "false".
				var useDevicePrinter = document.XPathSelectElement("/card-processor/add[@name='agorapay.useDevicePrinter']")?.Attribute("value")?.Value ?? "false";

				var newContent = $@"<card-processor>
	
	<!-- Tipo de Pasarela de pago. clearone, redsys, agorapay -->
	<add name=""type"" value=""agorapay""/>

	<add name=""agorapay.apiKey""><![CDATA[
{apiKey}
	]]></add>
	<add name=""agorapay.deviceSerial"" value=""{deviceSerial}""/>
	<add name=""agorapay.serviceUrl"" value=""{serviceUrl}""/>
	<add name=""agorapay.useDevicePrinter"" value=""{useDevicePrinter}""/>
	<add name=""agorapay.currency"" value=""EUR""/>
</card-processor>";

				// Single quotes are doubled so the XML stays inside the quoted SQL literal. For
				// example, it's becomes it''s.
				db.ExecuteNonQuery("update SettingsFile set Content = '{0}' where Id = {1}".F(newContent.Replace("'", "''"), row.GetInt("Id")));
			}
		}

		/// <summary>
		/// The table is created before Invoice gets its nullable link column and foreign key,
		/// because the constraint must reference an existing table. Existing invoices keep NULL.
		/// </summary>
		private void AddDocumentExternalInfo(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[DocumentExternalInfo](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[AdditionalData] [nvarchar](max) NULL,
	[PrintData] [nvarchar](max) NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");

			db.AddNullColumn("Invoice", "DocumentExternalInfoId", "int");
			db.AddForeignKey("FK_Invoice_DocumentExternalInfoId_DocumentExternalInfo", "Invoice", "DocumentExternalInfoId", "DocumentExternalInfo");
		}

		/// <summary>
		/// AddSizeAndColor must run first because it creates Size and Color, which every later call
		/// here references by foreign key. AddProductSearchSummaries does not depend on the size
		/// and color tables.
		/// </summary>
		private void AddSizeAndColors(IDBContext db)
        {
			AddSizeAndColor(db);
			AddSizeAndColorToProduct(db);
            AddSizeAndColorToMovement(db);
            AddSizeAndColorToTicketLine(db);
			AddSizeAndColorToPurchaseDocuments(db);
			AddSizeAndColorToStockDocuments(db);
			AddSizeAndColorToDisplayPreparationItem(db);
			AddProductSearchSummaries(db);
        }

        /// <summary>
        /// Uses the same pattern as every line table in this migration: nullable SizeId and ColorId
        /// columns, so existing rows stay NULL, each constrained by a foreign key to Size or Color.
        /// The columns are added before the constraints that name them.
        /// </summary>
        private void AddSizeAndColorToDisplayPreparationItem(IDBContext db)
        {
            db.AddNullColumn("DisplayPreparationItem", "SizeId", "int");
	        db.AddNullColumn("DisplayPreparationItem", "ColorId", "int");
            db.AddForeignKey("FK_DisplayPreparationItem_SizeId_Size", "DisplayPreparationItem", "SizeId", "Size");
	        db.AddForeignKey("FK_DisplayPreparationItem_ColorId_Color", "DisplayPreparationItem", "ColorId", "Color");
        }

        /// <summary>
        /// Adds a nullable datetime to the three purchase document headers, so existing documents
        /// get NULL.
        /// </summary>
        private void AddProcessedDateToPurchaseDocuments(IDBContext db)
        {
            db.AddNullColumn("PurchaseOrder", "ProcessedDate", "datetime");
	        db.AddNullColumn("IncomingDeliveryNote", "ProcessedDate", "datetime");
            db.AddNullColumn("PurchaseInvoice", "ProcessedDate", "datetime");
        }

        /// <summary>
        /// A NOT NULL column needs a value for rows already present, so the last argument gives
        /// existing buttons false.
        /// </summary>
        private void AddShowUrlInEmbeddedViewerToCustomActionButtons(IDBContext db)
        {
            db.AddNotNullColumn("CustomActionButton", "ShowUrlInEmbeddedViewer", "bit", false);
        }

        /// <summary>
        /// Adds two NOT NULL summary columns starting at '' for every product, then backfills them
        /// and installs a trigger on Category that rewrites CategorySummary for affected products.
        /// </summary>
        private void AddProductSearchSummaries(IDBContext db)
        {
            db.AddNotNullColumn("Product", "BarcodeSummary", "nvarchar(max)", "");
            db.AddNotNullColumn("Product", "CategorySummary", "nvarchar(max)", "");

			// Each subquery joins values with FOR XML PATH(''), and the 'data()' alias separates
			// items with a space. For example, categories Drinks and Hot give "Drinks, Hot,", and
			// LEFT(..., LEN - 1) trims this to "Drinks, Hot". A product with no rows gets NULL,
			// which ISNULL turns into ''. Soft-deleted categories, those with a DeletionDate, are
			// left out.
			db.ExecuteNonQuery(@"
with Summaries as (
	select 
		p.Id, 
		(select c.[Name] + ',' as 'data()' 
			from Category c inner join ProductCategory pc 
				on c.Id = pc.CategoryId and pc.ProductId = p.Id
			where c.DeletionDate is null
			for xml path('')
		) as categorySummary,
		(select pb.[Value] + ',' as 'data()' 
			from ProductBarcode pb 
			where pb.ProductId = p.Id
			for xml path('')
		) as BarcodeSummary
	from 
		Product p 
)
update p set p.BarcodeSummary = x.BarcodeSummary, p.CategorySummary = x.CategorySummary
from Product p 
	left outer join (
		select
			s.Id, 
			isnull(left(s.CategorySummary, len(s.CategorySummary) - 1), '') CategorySummary,
			isnull(left(s.BarcodeSummary, len(s.BarcodeSummary) - 1), '') BarcodeSummary
		from Summaries s
	) x on p.Id = x.Id
");

			// Fires after UPDATE or DELETE on Category. Changed keeps the categories that were
			// hard-deleted (no inserted row), renamed, or whose DeletionDate switched between null
			// and set. Its Name is '' when a category is soft-deleted or hard-deleted, and the new
			// name otherwise. Summaries then rebuilds CategorySummary, with the same trimming as
			// the backfill, only for products linked through ProductCategory to a changed
			// category.
			db.ExecuteNonQuery(@"
create trigger trg_category_summary_values on Category for update, delete as
	set nocount on;

	with Changed as (
		select 
			isnull(i.Id, d.Id) as Id,
			case 
				-- Si paso a tener borrado lógico, borro el nombre
				when i.DeletionDate is not null then ''
				-- Si no, cojo el nuevo nombre si existe, o '' si hay borrado físico
				else isnull(i.Name, '')
			end as Name
		from inserted i
			full outer join deleted d on d.Id = i.Id
			where 
				i.Id is null -- borrado físico
				or i.Name <> d.Name -- cambio de nombre
				-- borrado lógico
				or i.DeletionDate is null and d.DeletionDate is not null
				or i.DeletionDate is not null and d.DeletionDate is null
	),
	Summaries as (
		select 
			x.ProductId,
			isnull(left(x.CategorySummary, len(x.CategorySummary) - 1), '') CategorySummary
		from (
			select 
				pc.ProductId, 
				(select isnull(ch.Name, c.Name) + ',' as 'data()' 
				 from Category c 
				      inner join ProductCategory pc2 on c.Id = pc2.CategoryId and pc2.ProductId = pc.ProductId
					  -- Hago el join con Changed por si acaso el nombre ha cambiado (aun no está reflejado en la tabla)
					  left outer join Changed ch on c.Id = ch.Id
				 where c.DeletionDate is null
			     for xml path('')) as categorySummary
			from 
				ProductCategory pc 
			where
				pc.CategoryId in (select Id from Changed)
			group by 
				pc.ProductId 
		) x	
	)
	update p set p.CategorySummary = s.CategorySummary
	from Product p inner join Summaries s on s.ProductId = p.Id
");
		}

        /// <summary>
        /// Only the order line and delivery-note line tables get size and color here.
        /// PurchaseInvoice changes only in AddProcessedDateToPurchaseDocuments.
        /// </summary>
        private void AddSizeAndColorToPurchaseDocuments(IDBContext db)
        {
			db.AddNullColumn("PurchaseOrderLine", "SizeId", "int");
            db.AddNullColumn("PurchaseOrderLine", "ColorId", "int");
            db.AddForeignKey("FK_PurchaseOrderLine_SizeId_Size", "PurchaseOrderLine", "SizeId", "Size");
            db.AddForeignKey("FK_PurchaseOrderLine_ColorId_Color", "PurchaseOrderLine", "ColorId", "Color");

			db.AddNullColumn("IncomingDeliveryNoteLine", "SizeId", "int");
            db.AddNullColumn("IncomingDeliveryNoteLine", "ColorId", "int");
            db.AddForeignKey("FK_IncomingDeliveryNoteLine_SizeId_Size", "IncomingDeliveryNoteLine", "SizeId", "Size");
            db.AddForeignKey("FK_IncomingDeliveryNoteLine_ColorId_Color", "IncomingDeliveryNoteLine", "ColorId", "Color");
        }

        /// <summary>
        /// Gives three stock line tables the same nullable pair and foreign keys.
        /// </summary>
        private void AddSizeAndColorToStockDocuments(IDBContext db)
        {
			db.AddNullColumn("InventoryCountLine", "SizeId", "int");
            db.AddNullColumn("InventoryCountLine", "ColorId", "int");
            db.AddForeignKey("FK_InventoryCountLine_SizeId_Size", "InventoryCountLine", "SizeId", "Size");
            db.AddForeignKey("FK_InventoryCountLine_ColorId_Color", "InventoryCountLine", "ColorId", "Color");

			db.AddNullColumn("InventoryLine", "SizeId", "int");
            db.AddNullColumn("InventoryLine", "ColorId", "int");
            db.AddForeignKey("FK_InventoryLine_SizeId_Size", "InventoryLine", "SizeId", "Size");
            db.AddForeignKey("FK_InventoryLine_ColorId_Color", "InventoryLine", "ColorId", "Color");

			db.AddNullColumn("StockChangeLine", "SizeId", "int");
            db.AddNullColumn("StockChangeLine", "ColorId", "int");
            db.AddForeignKey("FK_StockChangeLine_SizeId_Size", "StockChangeLine", "SizeId", "Size");
            db.AddForeignKey("FK_StockChangeLine_ColorId_Color", "StockChangeLine", "ColorId", "Color");
		}

		private void AddSizeAndColorToMovement(IDBContext db)
		{
			db.AddNullColumn("Movement", "SizeId", "int");
            db.AddNullColumn("Movement", "ColorId", "int");
			db.AddForeignKey("FK_Movement_SizeId_Size", "Movement", "SizeId", "Size");
            db.AddForeignKey("FK_Movement_ColorId_Color", "Movement", "ColorId", "Color");
        }

		/// <summary>
		/// Existing products get IsSoldBySizeAndColor false. The two link tables use composite
		/// primary keys, so each color or size appears at most once per product.
		/// </summary>
		private void AddSizeAndColorToProduct(IDBContext db)
		{
			db.AddNotNullColumn("Product", "IsSoldBySizeAndColor", "bit", false);

			db.ExecuteNonQuery(@"
CREATE TABLE [ProductColor](
	[ProductId] [int] NOT NULL,
	[ColorId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[ProductId] ASC,
	[ColorId] ASC
))");
            db.AddForeignKey("FK_ProductColor_ProductId_Product", "ProductColor", "ProductId", "Product");
            db.AddForeignKey("FK_ProductColor_ColorId_Color", "ProductColor", "ColorId", "Color");

			db.ExecuteNonQuery(@"
CREATE TABLE [ProductSize](
	[ProductId] [int] NOT NULL,
	[SizeId] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[ProductId] ASC,
	[SizeId] ASC
))");
            db.AddForeignKey("FK_ProductSize_ProductId_Product", "ProductSize", "ProductId", "Product");
            db.AddForeignKey("FK_ProductSize_SizeId_Size", "ProductSize", "SizeId", "Size");

			db.AddNullColumn("StorageOptions", "SizeId", "int");
            db.AddNullColumn("StorageOptions", "ColorId", "int");
			db.AddNotNullColumn("StorageOptions", "Discriminator", "nvarchar(50)", "");
			// Discriminator encodes the pair as "SizeId/ColorId", with 0 for a missing value. For
			// example, size 3 with no color gives "3/0". Because both columns were just added as
			// NULL, every existing row gets "0/0". The column is filled here because the new
			// primary key below includes it.
			db.ExecuteNonQuery("UPDATE StorageOptions SET Discriminator = cast(isnull(SizeId, 0) as nvarchar) + '/' + cast(isnull(ColorId, 0) as nvarchar)");
			db.AddForeignKey("FK_StorageOptions_ColorId_Color", "StorageOptions", "ColorId", "Color");
			db.AddForeignKey("FK_StorageOptions_SizeId_Size", "StorageOptions", "SizeId", "Size");

			// Any existing primary key is dropped first, because a table holds only one. The new
			// key on ProductId, Discriminator and WarehouseId allows one row per size/color
			// combination for each product and warehouse. Existing rows, which all share "0/0",
			// must already be unique on ProductId and WarehouseId.
			var pkName = db.GetPrimaryKeyName("StorageOptions");
			if (!string.IsNullOrEmpty(pkName))
			{
				db.DropConstraint("StorageOptions", pkName);
			}
			db.AddPrimaryKey("StorageOptions", new[]{ "ProductId", "Discriminator", "WarehouseId" });

			// Barcodes gain an optional size and color, and both stay NULL for existing barcodes.
			db.AddNullColumn("ProductBarcode", "SizeId", "int");
            db.AddNullColumn("ProductBarcode", "ColorId", "int");
            db.AddForeignKey("FK_ProductBarcode_ColorId_Color", "ProductBarcode", "ColorId", "Color");
            db.AddForeignKey("FK_ProductBarcode_SizeId_Size", "ProductBarcode", "SizeId", "Size");
        }

		/// <summary>
		/// Creates the two lookup tables that every size and color foreign key in this migration
		/// references. Color also has a required Value column of up to 10 characters.
		/// </summary>
		private void AddSizeAndColor(IDBContext db)
		{
			db.ExecuteNonQuery(@"
				CREATE TABLE [Size](
					[Id] [int] IDENTITY(1,1) NOT NULL,
					[Name] [nvarchar](200) NOT NULL,
					[Priority] [int] NOT NULL,
				PRIMARY KEY 
				(
					[Id] ASC
				))");

			db.ExecuteNonQuery(@"
				CREATE TABLE [Color](
					[Id] [int] IDENTITY(1,1) NOT NULL,
					[Name] [nvarchar](200) NOT NULL,
					[Priority] [int] NOT NULL,
					[Value] [nvarchar](10) NOT NULL,
				PRIMARY KEY  
				(
					[Id] ASC
				))");
		}

		/// <summary>
		/// Ticket lines and their addins get the same nullable pair and foreign keys.
		/// </summary>
		private void AddSizeAndColorToTicketLine(IDBContext db)
		{
			db.AddNullColumn("TicketLine", "SizeId", "int");
            db.AddNullColumn("TicketLine", "ColorId", "int");
            db.AddForeignKey("FK_TicketLine_SizeId_Size", "TicketLine", "SizeId", "Size");
            db.AddForeignKey("FK_TicketLine_ColorId_Color", "TicketLine", "ColorId", "Color");

			db.AddNullColumn("TicketLineAddin", "SizeId", "int");
            db.AddNullColumn("TicketLineAddin", "ColorId", "int");
            db.AddForeignKey("FK_TicketLineAddin_SizeId_Size", "TicketLineAddin", "SizeId", "Size");
            db.AddForeignKey("FK_TicketLineAddin_ColorId_Color", "TicketLineAddin", "ColorId", "Color");
		}
	}
}
