/*
 * Applies one schema and data migration step to the POS database. It skips the work when the
 * marker column KitchenDisplay.TicketPreparationSortMode already exists. Otherwise Up runs helper
 * steps in a fixed order, where later steps read what earlier ones wrote. The coupon print
 * template must exist before coupon settings point at it, and coupon settings before coupons
 * reference them. The measurement tables must exist before the legacy purchase-to-sale factors are
 * turned into units. Most SQL is built by string formatting, with text values passed through
 * EscapeSqlLiteral.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Coupons;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_450_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The marker is the column added by the second step of Up, so a database is treated as
            // migrated once that column exists.
            return db.ExistsColumn("KitchenDisplay", "TicketPreparationSortMode");
        }

        protected override void Up(IDBContext db)
        {
            // The order below matters. CouponSettings selects a template row that
            // AddCouponPrintTemplate inserts, Coupon adds a foreign key to CouponSettings, and
            // MigratePurchaseToSaleUnitFactors fills the tables that AddSystemOfMeasurementTables
            // creates.
            RenameKitchenDisplayPreparationOrderColumn(db);
            AddKitchenDisplayTicketPreparationOrderColumn(db);
            AddPrintedToDisplayPreparationItem(db);
            AddCouponPrintTemplate(db);
            AddCouponSettings(db);
            AddCoupon(db);
            AddAutoCloseSessionToPos(db);
            AddConsumedCouponCodeToTicket(db);
            AddAskForAddinsToSaleFormat(db);
            AddRestrictedAvailabilityToProduct(db);
            AddProductAvailability(db);
            FixKitchenDisplaysAuditEvents(db);
            AddCoverManagerReservation(db);
            AddSystemOfMeasurementTables(db);
            MigratePurchaseToSaleUnitFactors(db);
            AddCustomActionButtons(db);
            AddShowLastSaleInSelectLocationView(db);
            AddIndexToIncomingDeliveryNoteLine(db);
            AddExtraButtonsToOtherOperations(db);
            RemoveEmptyCustomerFiscalName(db);
        }

        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the text can sit inside a '...' SQL literal, for
            // example it's becomes it''s. A null input returns null.
            return value?.Replace("'", "''");
        }

        private void RemoveEmptyCustomerFiscalName(IDBContext db)
        {
            // Only rows with a null or empty FiscalName change. They take BusinessName when it is
            // not empty, else a generated name. STR pads to ten characters, so Id 42 gives
            // 'Cliente_' followed by eight spaces and 42.
            db.ExecuteNonQuery("update Customer set FiscalName = coalesce(nullif(BusinessName, ''), 'Cliente_' + str(Id)) where FiscalName is null or FiscalName = ''");
        }

        private void AddExtraButtonsToOtherOperations(IDBContext db)
        {
            // Each shift opens three free slots, and every later threshold counts the slots
            // already added. Old position 8 moves to 11, while old 16 moves to 19 in the first
            // shift and then to 22 in the second, which leaves 19 to 21 empty.
            db.ExecuteNonQuery("update DisplayProfileOtherAction set Position = Position + 3 where Position > 7");
            db.ExecuteNonQuery("update DisplayProfileOtherAction set Position = Position + 3 where Position > 18");
            db.ExecuteNonQuery("update DisplayProfileOtherAction set Position = Position + 3 where Position > 29");
            db.ExecuteNonQuery("update DisplayProfileOtherAction set Position = Position + 3 where Position > 40");

            // Each group fills the three slots just freed. The last group, 41 to 43, sits after
            // old position 31 once the first three shifts are added.
            InsertNullButton(db, 8);
            InsertNullButton(db, 9);
            InsertNullButton(db, 10);

            InsertNullButton(db, 19);
            InsertNullButton(db, 20);
            InsertNullButton(db, 21);

            InsertNullButton(db, 30);
            InsertNullButton(db, 31);
            InsertNullButton(db, 32);

            InsertNullButton(db, 41);
            InsertNullButton(db, 42);
            InsertNullButton(db, 43);
        }

        private void InsertNullButton(IDBContext db, int position)
        {
            // Inserts one row with the fixed ActionButtonId at the given position for each Type 0
            // display profile. A profile gets a row only if it already has at least one action row
            // and has nothing at that position, so running it twice adds no duplicates. DISTINCT
            // collapses the join to one row per profile.
            db.ExecuteNonQuery(@"
					insert into DisplayProfileOtherAction(DisplayProfileId, ActionButtonId, Position)
					select distinct DisplayProfileId, '{0}', {1} 
					from DisplayProfileOtherAction dpoa inner join DisplayProfile dp on dpoa.DisplayProfileId = dp.Id and dp.Type = 0 and not exists (
						select 1 from DisplayProfileOtherAction dp2 where dp2.Position = {1} and dp2.DisplayProfileId = dp.Id
					)
				".F("{ACA17932-E0EF-4313-A193-A186B8381BB3}", position));
        }

        private void AddIndexToIncomingDeliveryNoteLine(IDBContext db)
        {
            // The INCLUDE columns let a lookup by IncomingDeliveryNoteId read those columns
            // straight from the index.
            db.ExecuteNonQuery(@"
				create nonclustered index idx_incomingdeliverynoteline_incomingdeliverynoteid on IncomingDeliveryNoteLine (IncomingDeliveryNoteId)
				include (Id,ProductId,PricePerPurchaseUnit,CashDiscount,DiscountRate)");
        }

        private void AddCoverManagerReservation(IDBContext db)
        {
            // Each reservation points at a Ticket row through the foreign key. Migration_451_0_0
            // later adds customer, notes and time columns to this table.
            db.ExecuteNonQuery(@"
create table CoverManagerReservation(
	Id int identity(1,1) not null,
    Code nvarchar(36) not null,
	TicketId int not null,
	CreationNotified bit not null,
	CloseNotified bit not null,
PRIMARY KEY CLUSTERED (Id ASC),
CONSTRAINT FK_CoverManagerReservation_TicketId_Ticket FOREIGN KEY (TicketId) REFERENCES Ticket(Id))");
        }

        private void AddShowLastSaleInSelectLocationView(IDBContext db)
        {
            db.AddNullColumn("Pos", "ShowLastSaleInSelectLocationView", "bit");
            // Only Pos rows of Type 0 get false here. Rows of any other type keep null in the new
            // column.
            db.ExecuteNonQuery("update Pos set ShowLastSaleInSelectLocationView = 0 where [Type] = 0");
        }

        private void AddCustomActionButtons(IDBContext db)
        {
            db.ExecuteNonQuery(@"
CREATE TABLE [CustomActionButton](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Text] [nvarchar](120) NOT NULL,
	[Command] [nvarchar](400) NOT NULL,
	[ActionId] [uniqueidentifier] NOT NULL,
	[Image] [image] NULL,
	[PermissionId] [int] NOT NULL,
PRIMARY KEY([Id]),
UNIQUE([Text]),
UNIQUE([ActionId]))
");
            db.AddForeignKey("FK_CustomActionButton_PermissionId_CustomPermission", "CustomActionButton", "PermissionId", "CustomPermission");
        }

        private void MigratePurchaseToSaleUnitFactors(IDBContext db)
        {
            // The value returned by this call is used as the Id of the new legacy system in every
            // unit inserted below.
            var systemId = db.ExecuteNonQuery("insert into SystemOfMeasurement(Name) values('{0}'); select @@identity".F(EscapeSqlLiteral(Localize.Text(Res.Msg.MSG_LEGACY_SYSTEM_OF_MEASURE))));
            var decimalUnits = new global::System.Collections.Generic.List<decimal>();
            // UNION removes duplicate factors, and the leading select 1 ensures a factor of 1 is
            // always in the list, even when no row uses it.
            db.ExecuteReader(@"
select 1
union
select distinct PurchaseToSaleUnitFactor from Product 
union
select distinct PurchaseToSaleUnitFactor from IncomingNoteDraftLine
union
select distinct PurchaseToSaleUnitFactor from PurchaseOrderDraftLine
union
select distinct PurchaseToSaleUnitFactor from PurchaseOrderLine
union
select distinct PurchaseToSaleUnitFactor from IncomingDeliveryNoteLine", r => decimalUnits.Add(global::System.Convert.ToDecimal(r[0])));
            decimalUnits.ForEach(value =>
            {
                // One unit is created per distinct factor. Its name is the factor formatted with
                // up to three decimals plus the localized legacy text, so 2.500 becomes "2.5 …".
                // IsBase is true only for the factor 1.
                db.WithCommand(@"
insert into UnitOfMeasurement(Name, IsBase, UnitToBaseFactor, SystemOfMeasurementId) 
values ('{0:0.###} {1}', @isBase, @factor, @systemId)".F(value, EscapeSqlLiteral(Localize.Text(Res.Msg.MSG_LEGACY_UNIT_OF_MEASURE))), cmd =>
                {
                    db.AddParameterWithValue(cmd, "@factor", value);
                    db.AddParameterWithValue(cmd, "@systemId", systemId);
                    db.AddParameterWithValue(cmd, "@isBase", value == 1m);
                    cmd.ExecuteNonQuery();
                });
            });


            // Product gets a nullable column. Each line table below gets a non-null column
            // defaulted to 0. In every case the column is filled by matching UnitToBaseFactor to
            // the old factor before the foreign key is added and the old column is dropped.
            db.AddNullColumn("Product", "PurchaseUnitId", "int");
            // UnitOfMeasurement holds only the units inserted above, one per distinct factor, so
            // the subquery finds at most one row for each factor.
            db.ExecuteNonQuery("update Product set PurchaseUnitId = (select uom.Id from UnitOfMeasurement uom where uom.UnitToBaseFactor = PurchaseToSaleUnitFactor)");
            db.AddForeignKey("FK_Product_PurchaseUnitId_UnitOfMeasurement", "Product", "PurchaseUnitId", "UnitOfMeasurement");
            db.RemoveColumn("Product", "PurchaseToSaleUnitFactor");

            // The default of 0 only satisfies NOT NULL until the next statement overwrites it with
            // a real unit Id.
            db.AddNotNullColumn("IncomingNoteDraftLine", "PurchaseUnitId", "int", 0);
            db.ExecuteNonQuery("update IncomingNoteDraftLine set PurchaseUnitId = (select uom.Id from UnitOfMeasurement uom where uom.UnitToBaseFactor = PurchaseToSaleUnitFactor)");
            db.AddForeignKey("FK_IncomingDeliveryNoteDraftLine_PurchaseUnitId_UnitOfMeasurement", "IncomingNoteDraftLine", "PurchaseUnitId", "UnitOfMeasurement");
            db.RemoveColumn("IncomingNoteDraftLine", "PurchaseToSaleUnitFactor");

            db.AddNotNullColumn("PurchaseOrderDraftLine", "PurchaseUnitId", "int", 0);
            db.ExecuteNonQuery("update PurchaseOrderDraftLine set PurchaseUnitId = (select uom.Id from UnitOfMeasurement uom where uom.UnitToBaseFactor = PurchaseToSaleUnitFactor)");
            db.AddForeignKey("FK_PurchaseOrderDraftLine_PurchaseUnitId_UnitOfMeasurement", "PurchaseOrderDraftLine", "PurchaseUnitId", "UnitOfMeasurement");
            db.RemoveColumn("PurchaseOrderDraftLine", "PurchaseToSaleUnitFactor");

            db.AddNotNullColumn("PurchaseOrderLine", "PurchaseUnitId", "int", 0);
            db.ExecuteNonQuery("update PurchaseOrderLine set PurchaseUnitId = (select uom.Id from UnitOfMeasurement uom where uom.UnitToBaseFactor = PurchaseToSaleUnitFactor)");
            db.AddForeignKey("FK_PurchaseOrderLine_PurchaseUnitId_UnitOfMeasurement", "PurchaseOrderLine", "PurchaseUnitId", "UnitOfMeasurement");
            db.RemoveColumn("PurchaseOrderLine", "PurchaseToSaleUnitFactor");

            db.AddNotNullColumn("IncomingDeliveryNoteLine", "PurchaseUnitId", "int", 0);
            db.ExecuteNonQuery("update IncomingDeliveryNoteLine set PurchaseUnitId = (select uom.Id from UnitOfMeasurement uom where uom.UnitToBaseFactor = PurchaseToSaleUnitFactor)");
            db.AddForeignKey("FK_IncomingDeliveryNoteLine_PurchaseUnitId_UnitOfMeasurement", "IncomingDeliveryNoteLine", "PurchaseUnitId", "UnitOfMeasurement");
            db.RemoveColumn("IncomingDeliveryNoteLine", "PurchaseToSaleUnitFactor");
        }

        private void AddSystemOfMeasurementTables(IDBContext db)
        {
            db.ExecuteNonQuery(@"
CREATE TABLE [SystemOfMeasurement](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[DeletionDate] [datetime] NULL,
PRIMARY KEY([Id]),
UNIQUE([Name], [DeletionDate]))
");
            db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[UnitOfMeasurement](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[IsBase] [bit] NOT NULL,
	[UnitToBaseFactor] [decimal](12, 3) NOT NULL,
	[SystemOfMeasurementId] [int] NULL,
PRIMARY KEY ([Id]))
");
            db.AddForeignKey("FK_UnitOfMeasurement_SystemOfMeasurementId_SystemOfMeasurement", "UnitOfMeasurement", "SystemOfMeasurementId", "SystemOfMeasurement");
        }

        private void FixKitchenDisplaysAuditEvents(IDBContext db)
        {
            // Clears the POS and user references on every audit event logged by the KitchenDisplay
            // application.
            db.ExecuteNonQuery("update AuditEvent set PosId = null, UserId = null where ApplicationName='KitchenDisplay'");
        }

        private void AddAskForAddinsToSaleFormat(IDBContext db)
        {
            // Existing sale formats get true in the new column.
            db.AddNotNullColumn("SaleFormat", "AskForAddins", "bit", true);
        }

        private void AddProductAvailability(IDBContext db)
        {
            // ProductId is the primary key, so each product has at most one availability row.
            db.ExecuteNonQuery(@"
create table ProductAvailability(
	ProductId int not null,
	Quantity decimal(12, 3) not null,
PRIMARY KEY (ProductId),
CONSTRAINT FK_ProductAvailability_ProductId_Product FOREIGN KEY (ProductId) REFERENCES Product(Id))");
        }

        private void AddRestrictedAvailabilityToProduct(IDBContext db)
        {
            db.AddNullColumn("Product", "HasRestrictedAvailability", "bit");
        }

        private void AddConsumedCouponCodeToTicket(IDBContext db)
        {
            // Existing ticket lines get an empty string as their consumed coupon code.
            db.AddNotNullColumn("TicketLine", "ConsumedCouponCode", "nvarchar(10)", "");
        }

        private void AddCouponPrintTemplate(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table CouponPrintTemplate(
	Id int identity(1,1) not null,
	Name nvarchar(120) not null,
	NumberOfColumns int not null,
	DeletionDate datetime,
primary key clustered (Id asc))");
            // Same scheme as SystemOfMeasurement: a name is unique among the rows that share a
            // DeletionDate.
            db.ExecuteNonQuery("alter table CouponPrintTemplate add constraint UQ__CouponPr__09E411E39EE84A3D UNIQUE(Name, DeletionDate)");
            // These two nullable columns tie an EscPos element to a coupon template and give its
            // place within that template.
            db.AddNullColumn("EscPosTemplateElement", "CouponPrintTemplateId", "int");
            db.AddNullColumn("EscPosTemplateElement", "CouponPrintTemplateIndex", "int");
            db.AddForeignKey("FK_EscPosTemplateElement_CouponPrintTemplateId_CouponPrintTemplate", "EscPosTemplateElement", "CouponPrintTemplateId", "CouponPrintTemplate");

            InsertDefaultCouponPrintTemplate(db);
        }

        private static void InsertDefaultCouponPrintTemplate(IDBContext db)
        {
            var couponPrintTemplate = CouponPrintTemplate.CreateDefault();
            var templateId = db.ExecuteNonQuery("insert into CouponPrintTemplate (Name, NumberOfColumns) values ('{0}', {1}); select @@identity".F(EscapeSqlLiteral(couponPrintTemplate.Name), couponPrintTemplate.NumberOfColumns));

            // Only TextElement items are written. Index i counts text elements only, so it sets
            // their order within the template.
            var elements = couponPrintTemplate.Elements.OfType<TextElement>().ToArray();
            for (var i = 0; i < elements.Length; i++)
            {
                // The TextElement row that follows takes its Id from IDENT_CURRENT of
                // EscPosTemplateElement. These two inserts must therefore stay adjacent and in
                // this order.
                db.ExecuteNonQuery("insert into EscPosTemplateElement(CouponPrintTemplateId, CouponPrintTemplateIndex) values({0}, {1})".F(templateId, i));
                db.ExecuteNonQuery("insert into TextElement(Id, Text, Bold, Underlined, DoubleHeight, DoubleWidth) values(IDENT_CURRENT('EscPosTemplateElement'), '{0}', {1}, {2}, {3}, {4})".F(EscapeSqlLiteral(elements[i].Text), elements[i].Format.Bold ? 1 : 0, elements[i].Format.Underlined ? 1 : 0, elements[i].Format.DoubleHeight ? 1 : 0, elements[i].Format.DoubleWidth ? 1 : 0));
            }
        }

        private void AddAutoCloseSessionToPos(IDBContext db)
        {
            db.AddNullColumn("Pos", "EnableAutoCloseSession", "bit");
            db.AddNullColumn("Pos", "MinutesToAutoCloseSession", "int");
            // Type 0 terminals start with auto close turned off and a 5 minute timeout. Other
            // types keep null in both columns.
            db.ExecuteNonQuery("update Pos set EnableAutoCloseSession = 0, MinutesToAutoCloseSession = 5 where Type = 0");
        }

        private void AddCoupon(IDBContext db)
        {
            // Code is unique across all coupons. SettingsId must point at an existing
            // CouponSettings row once the foreign key below is added.
            db.ExecuteNonQuery(@"
CREATE TABLE Coupon(
	Id int IDENTITY(1,1) NOT NULL,
	Code nvarchar(50) NOT NULL,
	CreationTime datetime NOT NULL,
	LastValidDate datetime NULL,
	IsRefunded bit NOT NULL,	
	TargetLineId uniqueidentifier NULL,
	SourceLineId uniqueidentifier NOT NULL,
	SettingsId int NOT NULL,
PRIMARY KEY CLUSTERED (Id ASC),
UNIQUE(Code))
");
            db.AddForeignKey("FK_Coupon_SettingsId_CouponSettings", "Coupon", "SettingsId", "CouponSettings");
        }

        private void AddCouponSettings(IDBContext db)
        {
            db.ExecuteNonQuery(@"
CREATE TABLE CouponSettings(
	Id int IDENTITY(1,1) NOT NULL,
	DeletionDate datetime NULL,
	Name nvarchar(120) NOT NULL,
	DurationInDays int NULL,
	CreatedBySaleFormatId int NOT NULL,
	ConsumedBySaleFormatId int NULL,
	ValidForAllPosGroups bit NOT NULL,
	PrintTemplateId int not null,
PRIMARY KEY(Id ASC))
");
            db.ExecuteNonQuery("alter table CouponSettings add constraint UQ__CouponSe__09E411E33FF22845 UNIQUE(Name, DeletionDate)");

            // Each old CouponSaleFormat row becomes a settings row named after its sale format and
            // valid for all POS groups. DurationInDays and ConsumedBySaleFormatId are left null.
            // The template subquery can only find the default template, because that is the one
            // row inserted into the new table.
            db.ExecuteNonQuery(@"
insert into CouponSettings(Name, CreatedBySaleFormatId, ValidForAllPosGroups, PrintTemplateId)
select sf.Name, cs.SaleFormatId, 1, (select top 1 id from CouponPrintTemplate)
from CouponSaleFormat cs inner join SaleFormat sf on sf.Id = cs.SaleFormatId");
            db.AddForeignKey("FK_CouponSettings_CreatedBySaleFormatId_SaleFormat", "CouponSettings", "CreatedBySaleFormatId", "SaleFormat");
            db.AddForeignKey("FK_CouponSettings_ConsumedBySaleFormatId_SaleFormat", "CouponSettings", "ConsumedBySaleFormatId", "SaleFormat");

            db.ExecuteNonQuery(@"
CREATE TABLE CouponSettingsPosGroups(
	CouponSettingsId int NOT NULL,
	PosGroupId int NOT NULL,
PRIMARY KEY (CouponSettingsId, PosGroupId))
");
            db.AddForeignKey("FK_CouponSettingsPosGroups_CouponSettingsId_CouponSettings", "CouponSettingsPosGroups", "CouponSettingsId", "CouponSettings");
            db.AddForeignKey("FK_CouponSettingsPosGroups_PosGroupId_PosGroup", "CouponSettingsPosGroups", "PosGroupId", "PosGroup");

            // The old table is dropped only after its rows have been copied into CouponSettings.
            db.DeleteTable("CouponSaleFormat");
        }

        private void AddPrintedToDisplayPreparationItem(IDBContext db)
        {
            // Existing preparation items get false in Printed.
            db.AddNotNullColumn("DisplayPreparationItem", "Printed", "bit", 0);
        }

        private void AddKitchenDisplayTicketPreparationOrderColumn(IDBContext db)
        {
            db.AddNotNullColumn("KitchenDisplay", "TicketPreparationSortMode", "int", 0);
        }

        private void RenameKitchenDisplayPreparationOrderColumn(IDBContext db)
        {
            // The old DisplayOrder values carry over under the new column name.
            db.RenameColumn("KitchenDisplay", "DisplayOrder", "DisplayPreparationSortMode");
        }
    }
}
