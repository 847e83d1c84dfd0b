/*
 * Applies many schema changes, the largest moving products to sale formats. Every product is
 * copied into SaleFormat with the same Id, so ProductAddins, ProductPrice and the TicketLine and
 * SaleCenter product columns are reused unchanged as sale format ids. The order inside
 * AddSaleFormats matters: SaleFormat is filled from Product before those Product columns are
 * removed, and addins and prices are copied before their old tables are deleted. Applied state is
 * keyed on PrintTemplate.ConsolidateLines, which the first step adds.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_15_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("PrintTemplate", "ConsolidateLines");
        }

        protected override void Up(IDBContext db)
        {
            AddConsolidatesLinesToPrintTemplate(db);
            AddNotesToCustomers(db);
            AddMessageNotification(db);
            AddPriceListToCustomers(db);
            AddPriceListToTicket(db);
            RemoveLicense(db);
            RemoveOrdermanFromPos(db);
            RemoveSlipA5Templates(db);
            AddSaleFormats(db);
            AddOptionToShowOrHideTicketIdInTemplates(db);
            AddCostPrice(db);
        }

        private void AddCostPrice(IDBContext db)
        {
            // Products get a zero cost price. The line and addin cost columns stay nullable and
            // are zeroed below only for closed tickets.
            db.AddNotNullColumn("Product", "CostPrice", "DECIMAL(12,3)",0);
            db.AddNullColumn("TicketLine", "UnitCostPrice", "decimal(12,3)");
            db.AddNullColumn("TicketLine", "TotalCostPrice", "decimal(12,3)");
            db.AddNullColumn("TicketLine", "ProductCostPrice", "decimal(12,3)");
            db.AddNullColumn("TicketLineAddin", "CostPrice", "decimal(12,3)");
            
            // Only lines of tickets with a ClosingDate are set to zero; lines of open tickets keep
            // null costs.
            db.ExecuteNonQuery(@"update TicketLine set UnitCostPrice = 0, TotalCostPrice = 0, ProductCostPrice = 0 where TicketId in (select Id from Ticket where ClosingDate is not null)");
            db.ExecuteNonQuery(@"update TicketLineAddin set CostPrice = 0 where TicketLineId in (select l.Id from TicketLine l inner join Ticket t on t.Id = l.TicketId where t.ClosingDate is not null)");
        }

        private void AddSaleFormats(IDBContext db)
        {
            AddSaleFormat(db);
            AddSaleFormatAddins(db);
            RemoveUnusedColumnsFromProduct(db);
            RemoveProductAddins(db);
            AddSaleFormatsToTicketLine(db);
            AddSaleFormatsToTicketLineAddin(db);
            AddSaleFormatPrice(db);
            AddDefaultSaleFormatToSaleCenter(db);
        }

        private void AddPriceListToCustomers(IDBContext db)
        {
            db.AddNullColumn("Customer", "PriceListId", "int");
            db.AddForeignKey("FK_Customer_PriceListId_PriceList", "Customer", "PriceListId", "PriceList");
        }

        private void AddOptionToShowOrHideTicketIdInTemplates(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowTicketId", "bit", true);
        }

        private void RemoveSlipA5Templates(IDBContext db)
        {
            // Replace Slip A5 template by default.
            var sql = @"update EscPosTemplate set ConfigurationId = @configurationId 
	where ConfigurationId = @slipA5Id1 or ConfigurationId = @slipA5Id2";
            // The template ids are passed as command parameters rather than built into the SQL
            // text. Templates using either of the two old configurations move to the replacement
            // one.
            db.WithCommand(sql, cmd =>
            {
                db.AddParameterWithValue(cmd, "@configurationId", Guid.Parse("{A5EF6E66-ED31-441a-AEDD-A8FF87094C69}"));
                db.AddParameterWithValue(cmd, "@slipA5Id1", Guid.Parse("{E683219B-1CB6-43d8-8EB1-BAF76BA6B9FA}"));
                db.AddParameterWithValue(cmd, "@slipA5Id2", Guid.Parse("{5E88EE55-A36C-432a-BBBD-8460DAA1E5E6}"));
                cmd.ExecuteNonQuery();
            });
        }

        private void RemoveOrdermanFromPos(IDBContext db)
        {
            db.RemoveColumn("Pos", "SerialNumber");
            db.RemoveColumn("Pos", "ResourcesChecksum");
            // Pos rows of Type 2 are switched to Type 1 after the two Pos columns are removed.
            db.ExecuteNonQuery("update Pos set Type = 1 where TYPE = 2");
        }

        private void RemoveLicense(IDBContext db)
        {
            // Checking first lets databases without a License table migrate.
            if (db.ExistsTable("License")) db.DeleteTable("License");
        }

        private void AddSaleFormat(IDBContext db)
        {
            var sql = @"
create table SaleFormat (
       Id INT IDENTITY NOT NULL,
       [Name] NVARCHAR(120) not null,
       ProductId INT null,
       DeletionDate DATETIME null,
       SaleableAsMain BIT not null,
       SaleableAsAddin BIT not null,
       MaxAddins INT not null,
       MinAddins INT not null,
       Ratio DECIMAL(12, 3) not null,
       IsBase BIT not null,
       StyleText NVARCHAR(100) not null,
       StyleBackColor NVARCHAR(10) not null,
       StyleImageId UNIQUEIDENTIFIER not null,
       primary key (Id),
      unique (Name, DeletionDate))";
            
            db.ExecuteNonQuery(sql);

            // Insert all Products as Base SaleFormats.
            sql = @"SET IDENTITY_INSERT SaleFormat ON";
            // IDENTITY_INSERT is turned on so the insert can set Id explicitly, making each
            // SaleFormat Id equal its Product Id, with ratio 1 and marked as base. It is turned
            // off again right after the copy.
            db.ExecuteNonQuery(sql);

            sql = @"
insert into SaleFormat(Id, [Name], ProductId, DeletionDate, SaleableAsMain, SaleableAsAddin, MaxAddins, MinAddins, Ratio, IsBase, StyleText, StyleBackColor, StyleImageId)
select Id, [Name], Id, DeletionDate, SaleableAsMain, SaleableAsAddin, MaxAddins, MinAddins, 1, 1, StyleText, StyleBackColor, StyleImageId
from Product
";
            db.ExecuteNonQuery(sql);

            sql = @"SET IDENTITY_INSERT SaleFormat OFF";
            db.ExecuteNonQuery(sql);

            db.AddForeignKey("FK_SaleFormat_ProductId_Product", "SaleFormat", "ProductId", "Product");
        }

        private void AddSaleFormatAddins(IDBContext db)
        {
            var sql = @"
 create table SaleFormatAddin (
       MainId INT not null,
       AddinId INT not null,
       AddinIndex INT not null,
       primary key (MainId, AddinIndex))";
            db.ExecuteNonQuery(sql);

            // MainProductId and AddinId are copied as sale format ids, which is valid only because
            // base sale formats share product ids. The foreign keys are added after the copy.
            sql = @"
insert into SaleFormatAddin(MainId, AddinId, AddinIndex)
select MainProductId, AddinId, AddinIndex
from ProductAddins
";
            db.ExecuteNonQuery(sql);
            db.AddForeignKey("FK_SaleFormatAddin_AddinId_SaleFormat", "SaleFormatAddin", "AddinId", "SaleFormat");
            db.AddForeignKey("FK_SaleFormatAddin_MainId_SaleFormat", "SaleFormatAddin", "MainId", "SaleFormat");
        }

        private void AddSaleFormatsToTicketLine(IDBContext db)
        {
            // Existing lines get ratio 1 and their product name. The renamed column keeps its
            // values, which now point at each product's base sale format.
            db.AddNotNullColumn("TicketLine", "SaleFormatRatio", "DECIMAL(12, 3)", 1);
            db.AddNotNullColumn("TicketLine", "SaleFormatName", "NVARCHAR(120)", "");
            db.ExecuteNonQuery("update TicketLine set SaleFormatName = ProductName");

            db.RenameColumn("TicketLine", "ProductId", "SaleFormatId");
        }

        private void AddSaleFormatsToTicketLineAddin(IDBContext db)
        {
            db.AddNotNullColumn("TicketLineAddin", "SaleFormatRatio", "DECIMAL(12, 3)", 1);
            db.AddNotNullColumn("TicketLineAddin", "SaleFormatName", "NVARCHAR(120)", "");
            db.ExecuteNonQuery("update TicketLineAddin set SaleFormatName = ProductName");

            db.RenameColumn("TicketLineAddin", "ProductId", "SaleFormatId");
        }

        private void AddSaleFormatPrice(IDBContext db)
        {
            var sql = @"
    create table SaleFormatPrice (
       PriceListId INT not null,
       Main DECIMAL(12, 3) null,
       Addin DECIMAL(12, 3) null,
       SaleFormatId INT not null,
       primary key (PriceListId, SaleFormatId)
    )";
            db.ExecuteNonQuery(sql);

            // Prices move over with ProductId used as SaleFormatId before ProductPrice is deleted;
            // only the PriceList foreign key is added here.
            sql = @"
	insert into SaleFormatPrice(PriceListId, Main, Addin, SaleFormatId)
	select PriceListId, Main, Addin, ProductId from ProductPrice";
            db.ExecuteNonQuery(sql);

            db.DeleteTable("ProductPrice");
            db.AddForeignKey("FK_SaleFormatPrice_PriceListId_PriceList", "SaleFormatPrice", "PriceListId", "PriceList");
        }

        private void AddDefaultSaleFormatToSaleCenter(IDBContext db)
        {
            // The old product constraint must be dropped before the rename. The new key to
            // SaleFormat holds because the ids already match base sale formats.
            db.DropConstraint("SaleCenter", "FK_SaleCenter_SupplementProductId_Product");
            db.RenameColumn("SaleCenter", "SupplementProductId", "GuestFeeId");
            db.AddForeignKey("FK_SaleCenter_GuestFeeId_SaleFormat", "SaleCenter", "GuestFeeId", "SaleFormat");
        }

        private void RemoveUnusedColumnsFromProduct(IDBContext db)
        {
            db.RemoveColumn("Product", "SaleableAsMain");
            db.RemoveColumn("Product", "SaleableAsAddin");
            db.RemoveColumn("Product", "MaxAddins");
            db.RemoveColumn("Product", "MinAddins");
            db.RemoveColumn("Product", "StyleText");
            db.RemoveColumn("Product", "StyleBackColor");
            db.RemoveColumn("Product", "StyleImageId");
        }

        private void RemoveProductAddins(IDBContext db)
        {
            db.DeleteTable("ProductAddins");
        }

        private void AddPriceListToTicket(IDBContext db)
        {
            // Every ticket first gets price list 1, then is overwritten with its sale center's
            // current price list. A ticket without a matching sale center keeps 1, and the foreign
            // key is added only after the values are set.
            db.AddNotNullColumn("Ticket", "PriceListId", "int", 1);
            db.ExecuteNonQuery(
@"
update Ticket set PriceListId = sc.CurrentPriceListId
from Ticket t inner join SaleCenter sc on t.SaleCenterId = sc.Id");
            db.AddForeignKey("FK_Ticket_PriceListId_PriceList", "Ticket", "PriceListId", "PriceList");

            // Existing tickets are marked to follow their sale center's current price list.
            db.AddNotNullColumn("Ticket", "UseCurrentSaleCenterPriceList", "bit", true);
        }

        private void AddConsolidatesLinesToPrintTemplate(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ConsolidateLines", "bit", true);
        }

        private void AddNotesToCustomers(IDBContext db)
        {
            // Notes may be null; ShowNotes defaults to false so existing customers show nothing.
            db.AddNullColumn("Customer", "Notes", "TEXT");
            db.AddNotNullColumn("Customer", "ShowNotes", "bit", false);
        }

        private void AddMessageNotification(IDBContext db)
        {
            db.ExecuteNonQuery(
@"
create table MessageNotification (
       Id INT IDENTITY NOT NULL,
       Email NVARCHAR(120) not null,
       Password NVARCHAR(30) not null,
       FiscalName NVARCHAR(120) not null,
       ResellerCode NVARCHAR(40) not null,
       Application NVARCHAR(120) not null,
       Version NVARCHAR(8) not null,
       Guid UNIQUEIDENTIFIER not null,
       Subject NVARCHAR(200) not null,
       CreationDate DATETIME not null,
       Content IMAGE not null,
       Type INT not null,
       Format INT not null,
       primary key (Id)
    )
");
        }
    }
}
