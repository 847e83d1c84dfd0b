/*
 * Brings in a set of mostly independent schema steps. These include tables for workplace updates,
 * workplace email settings and kitchen printer sale centers, and new columns on Workplace, Pos,
 * SaleFormat and the offer strategies. It also adds placeholder buttons to smartphone display
 * profiles and removes orphaned ticket movements. Finding the WorkplaceUpdate table, which the
 * first step creates, marks the migration as applied. The server settings store supplies the
 * initial GStock flag.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_480_0_0 : Migration
    {
        /// <summary>
        /// Loaded only by AddWorkplaceGStockColumns, to seed EnableGStock for existing workplaces.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore = new ServerSettingsStore();

        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("WorkplaceUpdate");
        }

        protected override void Up(IDBContext db)
        {
            AddWorkplaceUpdate(db);
            RenameHubCommsForeignKey(db);
            CreateLastApplicationVersionTable(db);
            UpdateSmartphoneDisplayProfileWithNewButtonsRow(db);
            AddWorkplaceGStockColumns(db);
            AddScreenDisplayToPos(db);
            AddDiscountModeToOffers(db);
            AddPresentationTextToSaleFormat(db);
            AddWorkplaceEmailSettings(db);
            DeleteTicketOrphanMovements(db);
            AddValidSaleCentersInKitchenPrinter(db);
        }

        private void DeleteTicketOrphanMovements(IDBContext db)
        {
            // Removes Type 1 movements whose SourceId matches no Ticket row.
            db.ExecuteNonQuery(@"delete from Movement where [Type] = 1 and SourceId not in (select Id from Ticket)");
        }

        private void AddPresentationTextToSaleFormat(IDBContext db)
        {
            // Both texts start empty and are then set to the format's Name, so existing formats
            // show the same label everywhere.
            db.AddNotNullColumn("SaleFormat", "DocumentText", "nvarchar(120)", string.Empty);
            db.AddNotNullColumn("SaleFormat", "PreparationText", "nvarchar(120)", string.Empty);

            db.ExecuteNonQuery(@"
update SaleFormat set DocumentText = Name, PreparationText = Name");
        }

        private void AddWorkplaceGStockColumns(IDBContext db)
        {
            var settings = settingsStore.Load();
            
            // Every existing workplace inherits the installation-wide EnableGStockModule setting.
            // GStockReference is then set to the workplace Id as text, so Id 12 gives "12".
            db.AddNotNullColumn("Workplace", "EnableGStock", "bit", settings.EnableGStockModule);
            db.AddNotNullColumn("Workplace", "GStockReference", "nvarchar(100)", string.Empty);

            db.ExecuteNonQuery(@"update Workplace set GStockReference = cast(Id as nvarchar(100))");
        }

        private void AddDiscountModeToOffers(IDBContext db)
        {
            // Existing strategies default to DiscountMode.Rate. The rate columns are renamed
            // because they now hold either a rate or a cash amount, and stored values keep meaning
            // rates.
            db.AddNotNullColumn("PackStrategy", "DiscountMode", "int", DiscountMode.Rate);
            db.AddNotNullColumn("DiscountStrategy", "DiscountMode", "int", DiscountMode.Rate);

            db.RenameColumn("PackStrategy", "TargetDiscountRate", "TargetDiscountRateOrCash");
            db.RenameColumn("DiscountStrategy", "DiscountRate", "DiscountRateOrCash");
        }

        private void AddScreenDisplayToPos(IDBContext db)
        {
            // Only Pos rows with Type '0' are given values; the other rows keep null in both new
            // columns.
            db.AddNullColumn("Pos", "ScreenImageId", "uniqueidentifier");
            db.ExecuteNonQuery("update Pos set ScreenImageId = '{0}' where Type = '0'".F(Guid.Empty.ToString("D")));
            db.AddNullColumn("Pos", "DisplayType", "int");
            // DisplayType takes its value from DisplayEnabled, so this has to run before that
            // column is removed on the next line.
            db.ExecuteNonQuery("update Pos set DisplayType = DisplayEnabled where Type = '0'");
            db.RemoveColumn("Pos", "DisplayEnabled");
        }

        private void AddValidSaleCentersInKitchenPrinter(IDBContext db)
        {
            // Existing printers default to serving every sale center. The join table, keyed on the
            // pair, only records specific printer and sale center links.
            db.AddNotNullColumn("KitchenPrinter", "ValidForAllSaleCenters", "bit", true);

            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[KitchenPrinterSaleCenter] (
	[KitchenPrinterId] [int] NOT NULL,
	[SaleCenterId] [int] NOT NULL,
	PRIMARY KEY  
	(
		[KitchenPrinterId] ASC,
		[SaleCenterId] ASC
	)
)");
            db.AddForeignKey("FK_KitchenPrinterSaleCenter_KitchenPrinterId_KitchenPrinter", "KitchenPrinterSaleCenter", "KitchenPrinterId", "KitchenPrinter");
            db.AddForeignKey("FK_KitchenPrinterSaleCenter_SaleCenterId_SaleCenter", "KitchenPrinterSaleCenter", "SaleCenterId", "SaleCenter");
        }

        private void CreateLastApplicationVersionTable(IDBContext db)
        {
            // A single nullable text column, with no key and no rows inserted.
            db.ExecuteNonQuery(@"create table LastApplicationVersion (LastVersion nvarchar(20))");
        }

        private void UpdateSmartphoneDisplayProfileWithNewButtonsRow(IDBContext db)
        {
            // Fills positions 20 to 23, one call each.
            InsertNullButton(db, 20);
            InsertNullButton(db, 21);
            InsertNullButton(db, 22);
            InsertNullButton(db, 23);
        }

        /// <summary>
        /// Gives every display profile of Type 1 a placeholder action at the given position unless
        /// it already has one there. The NOT EXISTS check means a second run adds no duplicate.
        /// </summary>
        private void InsertNullButton(IDBContext db, int position)
        {
            db.ExecuteNonQuery(@"
					insert into DisplayProfileCommonAction(DisplayProfileId, ActionButtonId, ""Position"")
					select distinct dp.Id, '{0}', {1} 
					from DisplayProfile dp
					where dp.Type = 1 and not exists (select 1 from DisplayProfileCommonAction where DisplayProfileId = dp.Id and ""Position"" = {1})".F("{ACA17932-E0EF-4313-A193-A186B8381BB3}", position)
            );
        }

        private void AddWorkplaceUpdate(IDBContext db)
        {
            // Creates the table, links it to Workplace, then seeds one row per existing workplace
            // with Status 0 and both dates null.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[WorkplaceUpdate](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[PendingDate] [datetime] NULL,
	[SendDate] [datetime] NULL,
	[Status] [int] NOT NULL,
	[WorkplaceId] [int] NOT NULL,
PRIMARY KEY CLUSTERED ([Id] ASC)
)");
            db.AddForeignKey("FK_WorkplaceUpdate_WorkplaceId_Workplace", "WorkplaceUpdate", "WorkplaceId", "Workplace");
            db.ExecuteNonQuery(@"
insert into WorkplaceUpdate (PendingDate, SendDate, [Status], WorkplaceId)
select null, null, 0, Id from Workplace
");
        }

        private void AddWorkplaceEmailSettings(IDBContext db)
        {
            // Each existing workplace gets one settings row with an empty footer.
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[WorkplaceEmailSettings](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Footer] [nvarchar](255) NOT NULL,
	[WorkplaceId] [int] NOT NULL,
PRIMARY KEY CLUSTERED ([Id] ASC))
");
            db.AddForeignKey("FK_WorkplaceEmailSettings_WorkplaceId_Workplace", "WorkplaceEmailSettings", "WorkplaceId", "Workplace");
            db.ExecuteNonQuery(@"
insert into WorkplaceEmailSettings (Footer, WorkplaceId)
select '', Id from Workplace");
        }

        private void RenameHubCommsForeignKey(IDBContext db)
        {
            // Changes only the constraint's name; the referenced tables stay the same.
            db.RenameConstraint("FK_HubComms_WorkplaceId_HubComms", "FK_HubComms_WorkplaceId_Workplace");
        }
    }
}
