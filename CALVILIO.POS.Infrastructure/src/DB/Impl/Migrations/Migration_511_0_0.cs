/*
 * Schema migration that adds email accounts, stock units on stock and inventory lines,
 * per-document tax adjustment tables, lot tracking, EPL labels and a few product and kitchen
 * display settings. HasBeenApplied treats the migration as done once the EmailAccount table
 * exists, and that table is the first thing Up builds. Up calls one private step per change in a
 * fixed order. The draft-line lot steps add foreign keys to Lot, so they must run after
 * AddLotAndLotMovement creates that table. Most steps go through IDBContext column and key
 * helpers, while AddEmailAccounts also reads server settings from an XML file to seed one account.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration.Impl;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
    public class Migration_511_0_0: Migration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsTable("EmailAccount");
        }

        protected override void Up(IDBContext db) {
            AddEmailAccounts(db);
            AddStockUnitToStockChangeLine(db);
            AddStockUnitToStockChangeDraftLine(db);
            AddStockUnitToInventoryLine(db);
            AddStockUnitToInventoryDraftLine(db);
            AddTaxAdjusments(db, "PurchaseOrder");
            AddTaxAdjusments(db, "IncomingDeliveryNote");
            AddTaxAdjusments(db, "PurchaseInvoice");
            // Runs before the draft-line lot steps below, whose foreign keys reference the Lot
            // table created here.
            AddLotAndLotMovement(db);
            AddHasLotControlToProduct(db);
            AddLotToTicketLine(db);
            AddLotToIncomingDeliveryNoteLine(db);
            AddLotToStockChangeLine(db);
            AddLotToProductionLine(db);
            AddLotToIncomingDeliveryNoteDraftLine(db);
            AddLotToStockChangeDraftLineDraftLine(db);
            CreateEplLabelTable(db);
            AddLabelLines(db);
            AddPrintOnCompleteToKitchenDisplay(db);
            AddOnQuantityChangedToProduct(db);
        }

        private void AddOnQuantityChangedToProduct(IDBContext db) {
            // Existing products get the AlwaysNotifyKitchenPrinters value as their default, stored
            // in an int column.
            db.AddNotNullColumn("Product", "OnQuantityChanged", "int", Common.Restaurant.OnProductQuantityChanged.AlwaysNotifyKitchenPrinters);
        }

        private void AddPrintOnCompleteToKitchenDisplay(IDBContext db) {
            // Existing kitchen displays start with PrintOnComplete off.
            db.AddNotNullColumn("KitchenDisplay", "PrintOnComplete", "bit", false);
        }

        private void AddLabelLines(IDBContext db) {
            // The column stays nullable, and only rows with Type 'P' are then set to an empty
            // string, so other product types keep NULL.
            db.AddNullColumn("Product", "LabelLines", "nvarchar(1024)");
            db.ExecuteNonQuery("update Product set LabelLines= '' where [Type] = 'P'");
        }

        private void CreateEplLabelTable(IDBContext db) {
            db.ExecuteNonQuery(@"
CREATE TABLE [EplLabel](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[EplContent] [text] NOT NULL,
PRIMARY KEY([Id] ASC))
");
            // The unique constraint stops two EPL labels from sharing a Name, so inserting a
            // duplicate fails at the database.
            db.ExecuteNonQuery("ALTER TABLE [EplLabel] ADD CONSTRAINT [UQ_EPL_LABEL_NAME] UNIQUE ([Name])");
        }

        private void AddLotToTicketLine(IDBContext db) {
            // Ticket lines and their addins get a nullable LotId plus a copy of the lot number,
            // with no foreign key to Lot added here.
            db.AddNullColumn("TicketLine", "LotId", "int");
            db.AddNullColumn("TicketLine", "LotNumber", "nvarchar(120)");
            db.AddNullColumn("TicketLineAddin", "LotId", "int");
            db.AddNullColumn("TicketLineAddin", "LotNumber", "nvarchar(120)");
        }

        private void AddLotToIncomingDeliveryNoteDraftLine(IDBContext db) {
            db.AddNullColumn("IncomingNoteDraftLine", "LotId", "int");
            // Draft lines store only LotId, backed by a foreign key, unlike the final line tables,
            // which also keep LotNumber.
            db.AddForeignKey("FK_IncomingNoteDraftLine_LotId_Lot", "IncomingNoteDraftLine", "LotId","Lot");
        }
        
        /// <summary>
        /// Same shape as the incoming note draft: a nullable LotId with a foreign key to Lot.
        /// </summary>
        private void AddLotToStockChangeDraftLineDraftLine(IDBContext db) {
            db.AddNullColumn("StockChangeDraftLine", "LotId", "int");
            db.AddForeignKey("FK_StockChangeDraftLine_LotId_Lot", "StockChangeDraftLine", "LotId","Lot");
        }

        private void AddLotToProductionLine(IDBContext db) {
            // Existing production lines start without lot control, and a line's lots go to the
            // ProductionLineLot table rather than a column on the line.
            db.AddNotNullColumn("ProductionLine", "HasLotControl", "bit", false);
            // The key (ProductionLineId, LotIndex) lets one production line hold several lot rows,
            // for example two rows with different LotIndex values when a quantity is split over
            // two lots.
            db.ExecuteNonQuery(@"
create table ProductionLineLot (
	ProductionLineId int not null,
	LotId int not null,
	LotNumber nvarchar(120) not null,
	Quantity decimal(12,3) not null,
	LotIndex int not null,
	primary key (ProductionLineId, LotIndex)
)");
            db.AddForeignKey("FK_ProductionLineLot_ProductionLineId_ProductionLine", "ProductionLineLot", "ProductionLineId", "ProductionLine");
        }

        private void AddLotToStockChangeLine(IDBContext db) {
            db.AddNullColumn("StockChangeLine", "LotId", "int");
            db.AddNullColumn("StockChangeLine", "LotNumber", "nvarchar(120)");
        }

        private void AddLotToIncomingDeliveryNoteLine(IDBContext db) {
            db.AddNullColumn("IncomingDeliveryNoteLine", "LotId", "int");
            db.AddNullColumn("IncomingDeliveryNoteLine", "LotNumber", "nvarchar(120)");
        }

        private void AddLotAndLotMovement(IDBContext db) {
            // Lot numbers are unique per product, not globally, so the same Number may appear once
            // for each ProductId, and packing and expiration dates are optional.
            db.ExecuteNonQuery(@"
   create table Lot (
       Id INT IDENTITY NOT NULL,
       Number NVARCHAR(120) not null,
	   ProductId INT not null,
       PackingDate DATETIME null,
       ExpirationDate DATETIME null,
	   Notes NVARCHAR(1024) null, 
       primary key (Id),
      unique (Number, ProductId)
    )
");

            // Each movement records its warehouse, a Type code and the source document and line
            // ids as plain ints with no foreign keys, and LotId is nullable.
            db.ExecuteNonQuery(@"
    create table LotMovement (
       Id INT IDENTITY NOT NULL,
       Date DATETIME not null,
	   WarehouseId INT NOT NULL,
       Type INT not null,
       SourceId INT not null,
       SourceLineId INT not null,
       QuantityInSaleUnit DECIMAL(12, 3) not null,
       LotId INT null,
       primary key (Id)
    )
");
            // The foreign keys are added after both CREATE TABLE statements so that LotMovement
            // can reference the new Lot table.
            db.AddForeignKey("FK_Lot_ProductId_Product", "Lot", "ProductId", "Product");
            db.AddForeignKey("FK_LotMovement_LotId_Lot", "LotMovement", "LotId", "Lot");
        }

        private void AddHasLotControlToProduct(IDBContext db) {
            // Both flags are nullable with no default, so existing products get NULL rather than
            // false.
            db.AddNullColumn("Product", "HasLotControl", "bit");
            db.AddNullColumn("Product", "HasLotControlOnSale", "bit");
        }

        /// <summary>
        /// Called once each for PurchaseOrder, IncomingDeliveryNote and PurchaseInvoice; tableName
        /// picks the table that gets the decimal-places column and also names the new adjustment
        /// table and its key column.
        /// </summary>
        private void AddTaxAdjusments(IDBContext db, string tableName) {
            db.AddNullColumn(tableName, "TaxAdjusmentDecimalPlaces", "int");
            // The primary key spans all seven columns, so a row is rejected as a duplicate only
            // when its document id, VAT id, both rates and all three amounts all match an existing
            // row.
            db.ExecuteNonQuery("""
                               CREATE TABLE [{0}TaxAdjustment](
                               	[{0}Id] [int] NOT NULL,
                               	[VatId] [int] NOT NULL,
                               	[VatRate] [decimal](12, 4) NOT NULL,
                               	[SurchargeRate] [decimal](12, 4) NOT NULL,
                               	[Gross] [decimal](17, 8) NOT NULL,
                               	[Tax] [decimal](17, 8) NOT NULL,
                               	[Surcharge] [decimal](17, 8) NOT NULL,
                               PRIMARY KEY 
                               (
                               	[{0}Id] ASC,
                               	[VatId] ASC,
                               	[VatRate] ASC,
                               	[SurchargeRate] ASC,
                               	[Gross] ASC,
                               	[Tax] ASC,
                               	[Surcharge] ASC
                               ))
                               """.F(tableName));
            // Links each adjustment row to its parent document, so adjustment rows can only point
            // at existing documents.
            db.AddForeignKey("FK_{0}TaxAdjustment_{0}Id_{0}".F(tableName), "{0}TaxAdjustment".F(tableName), "{0}Id".F(tableName), tableName);
        }

        private void AddStockUnitToStockChangeLine(IDBContext db) {
            // Adding the column with a default of 0 lets the NOT NULL column be created on a table
            // that already has rows, and the update below then overwrites that value.
            db.AddNotNullColumn("StockChangeLine", "StockUnitId", "int", 0);
            // Each line takes its product's StockUnitId; when the subquery finds no product or the
            // unit is NULL, coalesce falls back to a unit flagged IsBase. The three methods below
            // repeat this for the other line tables.
            db.ExecuteNonQuery("UPDATE StockChangeLine SET StockUnitId = coalesce((SELECT StockUnitId FROM Product WHERE Product.Id = StockChangeLine.ProductId), (select top 1 Id from UnitOfMeasurement where IsBase = 1))");
        }

        private void AddStockUnitToStockChangeDraftLine(IDBContext db) {
            db.AddNotNullColumn("StockChangeDraftLine", "StockUnitId", "int", 0);
            db.ExecuteNonQuery("UPDATE StockChangeDraftLine SET StockUnitId = coalesce((SELECT StockUnitId FROM Product WHERE Product.Id = StockChangeDraftLine.ProductId), (select top 1 Id from UnitOfMeasurement where IsBase = 1))");
        }

        private void AddStockUnitToInventoryLine(IDBContext db) {
            db.AddNotNullColumn("InventoryLine", "StockUnitId", "int", 0);
            db.ExecuteNonQuery("UPDATE InventoryLine SET StockUnitId = coalesce((SELECT StockUnitId FROM Product WHERE Product.Id = InventoryLine.ProductId), (select top 1 Id from UnitOfMeasurement where IsBase = 1))");
        }

        private void AddStockUnitToInventoryDraftLine(IDBContext db) {
            db.AddNotNullColumn("InventoryDraftLine", "StockUnitId", "int", 0);
            db.ExecuteNonQuery("UPDATE InventoryDraftLine SET StockUnitId = coalesce((SELECT StockUnitId FROM Product WHERE Product.Id = InventoryDraftLine.ProductId), (select top 1 Id from UnitOfMeasurement where IsBase = 1))");
        }

        /// <summary>
        /// Creates the account table, links Workplace, Warehouse and Emailing to it, and then seeds
        /// one account from the server settings file.
        /// </summary>
        private void AddEmailAccounts(IDBContext db) {
            // The unique key pairs Name with DeletionDate, and SQL Server unique constraints treat
            // NULLs as equal, so only one undeleted account can have a given Name while deleted
            // ones differ by their deletion date.
            db.ExecuteNonQuery(@"
CREATE TABLE [EmailAccount](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[Address] [nvarchar](120) NOT NULL,
	[Smtp] [nvarchar](120) NOT NULL,
	[Port] [int] NOT NULL,
	[User] [nvarchar](120) NOT NULL,
	[Password] [nvarchar](120) NOT NULL,
	[EnableSsl] [bit] NOT NULL,
	[DeletionDate] [datetime] NULL,
PRIMARY KEY 
(
	[Id] ASC
),
UNIQUE 
(
	[Name], [DeletionDate]
))");
            // These columns are nullable, so when the emailing module is off the links stay NULL.
            db.AddNullColumn("Workplace", "EmailAccountId", "int");
            db.AddForeignKey("FK_Workplace_EmailAccountId_EmailAccount", "Workplace", "EmailAccountId", "EmailAccount");

            db.AddNullColumn("Warehouse", "EmailAccountId", "int");
            db.AddForeignKey("FK_Warehouse_EmailAccountId_EmailAccount", "Warehouse", "EmailAccountId", "EmailAccount");

            db.AddNullColumn("Emailing", "EmailAccountId", "int");
            db.AddForeignKey("FK_Emailing_EmailAccountId_EmailAccount", "Emailing", "EmailAccountId", "EmailAccount");

            // The settings file is opened whether or not emailing is enabled, so File.OpenRead
            // throws if the file is missing and the migration stops here.
            using var fs = File.OpenRead(ServerSettingsStore.DefaultSettingsFile);
            var serializer = new XmlSerializer(typeof(ServerSettings));
            // XmlSerializer fills only the email-related properties of the nested ServerSettings
            // class and skips any other elements in the file.
            var settings = (ServerSettings) serializer.Deserialize(fs);

            // Only when the module is enabled is an account inserted and linked; otherwise
            // EmailAccount stays empty.
            if(settings.EnableEmailingModule) {
                db.WithCommand("insert into EmailAccount(Name, Address, Smtp, Port, [User], Password, EnableSsl) values (@name, @email, @smtp, @port, @user, @password, @enableSsl)", cmd => {
                    // Name and Address both come from EmailAddress, and any null string setting is
                    // replaced by a localized sample text so the NOT NULL columns can still be
                    // filled. Port and EnableSsl are value types and pass through as read.
                    db.AddParameterWithValue(cmd, "@name", settings.EmailAddress ?? Localize.Text(Res.Const.SERVER_SETTINGS_EMAIL_SAMPLE));
                    db.AddParameterWithValue(cmd, "@email", settings.EmailAddress ?? Localize.Text(Res.Const.SERVER_SETTINGS_EMAIL_SAMPLE));
                    db.AddParameterWithValue(cmd, "@smtp", settings.SmtpHost ?? Localize.Text(Res.Const.SERVER_SETTINGS_SMTP_SAMPLE));
                    db.AddParameterWithValue(cmd, "@port", settings.SmtpPort);
                    db.AddParameterWithValue(cmd, "@user", settings.SmtpUser ?? Localize.Text(Res.Const.SERVER_SETTINGS_SMTP_USER_SAMPLE));
                    db.AddParameterWithValue(cmd, "@password", settings.SmtpPassword ?? Localize.Text(Res.Const.SERVER_SETTINGS_SMTP_PASSWORD_SAMPLE));
                    db.AddParameterWithValue(cmd, "@enableSsl", settings.SmtpEnableSsl);
                    cmd.ExecuteNonQuery();
                });
                
                // The table was created empty in this method, so top 1 returns the single row just
                // inserted, and every workplace, warehouse and emailing row is pointed at it.
                db.ExecuteNonQuery("update Workplace set EmailAccountId = (select top 1 Id from EmailAccount)");
                db.ExecuteNonQuery("update Warehouse set EmailAccountId = (select top 1 Id from EmailAccount)");
                db.ExecuteNonQuery("update Emailing set EmailAccountId = (select top 1 Id from EmailAccount)");
            }
        }

        #region OldServerSettings data store

        /// <summary>
        /// Deserialization target for the settings file. Properties are matched to XML elements by
        /// name, and elements that are missing leave null strings, 0 and false.
        /// </summary>
        public class ServerSettings {
            public string EmailAddress { get; set; }
            public string SmtpHost { get; set; }
            public int SmtpPort { get; set; }
            public string SmtpUser { get; set; }
            public string SmtpPassword { get; set; }
            public bool SmtpEnableSsl { get; set; }
            public bool EnableEmailingModule { get; set; }
        }
        #endregion
    }
}
