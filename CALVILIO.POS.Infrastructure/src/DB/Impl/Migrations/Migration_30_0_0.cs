/*
 * Upgrades an existing point-of-sale database by adding preparation types and orders, kitchen
 * printers, a preparation counter, multiple barcodes per product, parent families, display
 * profiles per POS, and uniqueness checks on customer CIF, barcodes and product PLUs. Up runs a
 * fixed sequence of private steps, each of which issues SQL through the IDBContext helpers.
 * Several steps depend on earlier ones: new columns are renamed before later steps read them, and
 * hard-coded ids 1 to 5 and 1 to 4 assume the rows a previous step has just inserted into a fresh
 * identity table. Localized names are read through Text and quoted with EscapeSql before being
 * placed inside SQL literals.
 */
using System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Display;
using CALVILIO.Common.Extensions;
using static CALVILIO.POS.Common.Localization.Localize;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
/// <summary>
/// Migration step that the base class runs only when HasBeenApplied reports false; all work happens
/// through the IDBContext passed into Up.
/// </summary>
public class Migration_30_0_0 : Migration
{
    /// <summary>
    /// Uses the PreparationType table as the marker for this migration because
    /// CreatePreparationType is the first thing Up does.
    /// </summary>
    protected override bool HasBeenApplied(IDBContext db)
    {
        return db.ExistsTable("PreparationType");
    }

    /// <summary>
    /// The order below matters. PreparationType and PreparationOrder must exist before foreign keys
    /// point at them. The ticket and product preparation-type columns must be renamed before the
    /// preparation-order steps filter on PreparationTypeId. The PreparationType rows must exist
    /// before AddKitchenPrinters links printers to type ids 1 to 5.
    /// </summary>
    protected override void Up(IDBContext db)
    {
        // Creates PreparationType with ids 1 to 5. AddPreparationTypeIdToTickets and
        // AddPreparationTypeToProduct then turn the old integer columns into foreign keys to these
        // ids.
        CreatePreparationType(db);
        AddPreparationTypeIdToTickets(db);
        AddPreparationTypeToProduct(db);

        // PreparationOrder ids 1 to 4 are created before any step maps old order values onto them.
        CreatePreparationOrder(db);
        AddPreparationOrderToTickets(db);
        AddPreparationOrderToProducts(db);
        AddPreparationOrderToMenuGroups(db);
        AddKitchenPrinters(db);

        // The trigger steps run last, after ProductBarcode has been filled and Product has its
        // final columns, so the data copied during this migration is not checked by them.
        RemoveMainCoursesRequested(db);

        // Adds a single-row counter starting at 0 and a nullable per-ticket number. Existing
        // tickets keep PreparationNumber null.
        AddPreparationCounter(db);
        AddPreparationNumberColumnToTicket(db);
        
        // Moves the single Product.Barcode column into the new ProductBarcode table.
        AddMultipleBarcodesToProduct(db);


        RemoveCredentialsFromNotifications(db);

        AddParentFamilyColumnToFamily(db);

        AddDisplayProfilesPerPos(db);

        // Adds uniqueness rules that later inserts and updates must satisfy.
        AddUniqueIndexToCustomerCif(db);
        
        AddUniqueTriggerToBarcode(db);

        AddUniqueTriggerToProductPLU(db);
    }

    /// <summary>
    /// Doubles every single quote so that a localized text can sit inside a '...' SQL literal, for
    /// example "Chef's" becomes "Chef''s". A null input returns null.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value?.Replace("'", "''");
    }

    /// <summary>
    /// After any insert or update on Product, rolls back the whole transaction with a severity 16
    /// error if a live row in the batch has a non-empty PLU that another live product already uses.
    /// Rows with a DeletionDate on either side are ignored. The p.Id &lt;&gt; i.Id test keeps a row
    /// from matching itself. Null and empty PLUs are never compared.
    /// </summary>
    private void AddUniqueTriggerToProductPLU(IDBContext db)
    {
        db.ExecuteNonQuery(@"
				create trigger trg_unique_plu on Product for insert, update as

					set nocount on

					if exists (
						select 1
						from
							inserted i
							inner join Product p on i.PriceLookupCode = p.PriceLookupCode
						where
							p.DeletionDate is null
							and i.DeletionDate is null
							and p.Id <> i.Id
							and i.PriceLookupCode is not null 
							and i.PriceLookupCode <> ''
					)
					begin
						rollback tran
						raiserror(N'Se ha intentado insertar o actualizar una PLU repetida', 16, 1)
					end");
    }

    /// <summary>
    /// Rejects a barcode value held by a different live product. Both the product that owns the new
    /// row and the product that owns the matching row must have a null DeletionDate. A product may
    /// repeat its own value at another BarcodeIndex because the match requires p.Id &lt;&gt;
    /// i.ProductId.
    /// </summary>
    private void AddUniqueTriggerToBarcode(IDBContext db)
    {
        db.ExecuteNonQuery(@"
				create trigger trg_unique_barcode on ProductBarcode for insert, update as

					set nocount on

					if exists (
						select 1
						from
							inserted i
							inner join ProductBarcode pb on i.Value = pb.Value
							inner join Product p on pb.ProductId = p.Id
							inner join Product ip on i.ProductId = ip.Id
						where
							p.DeletionDate is null
							and ip.DeletionDate is null
							and p.Id <> i.ProductId
					)
					begin
						rollback tran
						raiserror(N'Se ha intentado insertar o actualizar un código de barras repetido', 16, 1)
					end");
    }

    /// <summary>
    /// The unique index covers the pair (Cif, DeletionDate). SQL Server treats NULLs as equal in a
    /// unique index, so only one live row per Cif is allowed, while deleted rows differ by their
    /// deletion timestamp.
    /// </summary>
    private void AddUniqueIndexToCustomerCif(IDBContext db)
    {
        //Es único si no hay eliminados también.
        db.ExecuteNonQuery("create unique index idx_customer_cif on Customer(Cif, DeletionDate)");
    }

    /// <summary>
    /// Drops the four credential and identity columns from MessageNotification. Their data is not
    /// copied anywhere before removal.
    /// </summary>
    private void RemoveCredentialsFromNotifications(IDBContext db)
    {
        db.RemoveColumn("MessageNotification", "Email");
        db.RemoveColumn("MessageNotification", "Password");
        db.RemoveColumn("MessageNotification", "FiscalName");
        db.RemoveColumn("MessageNotification", "ResellerCode");
    }

    /// <summary>
    /// Replaces the single Product.Barcode column with a child table that can hold many barcodes
    /// per product. The composite primary key allows one barcode per (ProductId, BarcodeIndex)
    /// slot.
    /// </summary>
    private static void AddMultipleBarcodesToProduct(IDBContext db)
    {
        db.ExecuteNonQuery(@"
create table ProductBarcode(
	ProductId INT not null,
	[Value] NVARCHAR(50) not null,
	BarcodeIndex INT not null,
	primary key (ProductId, BarcodeIndex)
)");
        db.AddForeignKey("FK_ProductBarcode_ProductId_Product", "ProductBarcode", "ProductId", "Product");

        // Copies each non-empty existing barcode into slot 0 of its product. This must happen
        // before the column is dropped, or the data is lost. Null and empty strings are skipped,
        // so products without a barcode get no row.
        db.ExecuteNonQuery(@"
	insert into ProductBarcode(ProductId, [Value], BarcodeIndex) 
	select Id, Barcode, 0 
	from Product
	where Barcode is not null AND Barcode <> ''
");
        // The column is removed only after its values have been copied into ProductBarcode.
        db.RemoveColumn("Product", "Barcode");
    }

    /// <summary>
    /// Drops the MainCoursesRequested column from Ticket without migrating its values.
    /// </summary>
    private void RemoveMainCoursesRequested(IDBContext db)
    {
        db.RemoveColumn("Ticket", "MainCoursesRequested");
    }

    /// <summary>
    /// Converts the per-POS printer-name columns on Pos into KitchenPrinter rows, one per
    /// configured printer, and links each row to the preparation types it serves through the
    /// KitchenPrinterPreparationType junction table.
    /// </summary>
    private void AddKitchenPrinters(IDBContext db)
    {
        db.ExecuteNonQuery(@"
	create table KitchenPrinter(
		Id INT IDENTITY NOT NULL,
		Name NVARCHAR(120) NOT NULL,
		SystemPrinter NVARCHAR(120) NOT NULL,
		PosId INT NOT NULL,
		primary key (Id))");
        db.AddForeignKey("FK_KitchenPrinter_PosId_Pos", "KitchenPrinter", "PosId", "Pos");

        db.ExecuteNonQuery(@"
	create table KitchenPrinterPreparationType(
		KitchenPrinterId INT NOT NULL,
		PreparationTypeId INT NOT NULL,
		primary key (KitchenPrinterId, PreparationTypeId))");
        db.AddForeignKey("FK_KitchenPrinterPreparationType_PreparationTypeId_PreparationType", "KitchenPrinterPreparationType", "PreparationTypeId", "PreparationType");
        db.AddForeignKey("FK_KitchenPrinterPreparationType_KitchenPrinterId_KitchenPrinter", "KitchenPrinterPreparationType", "KitchenPrinterId", "KitchenPrinter");

        // The numeric arguments are PreparationType ids. They match the insert order in
        // CreatePreparationType (bar 1, kitchen 2, warm 3, cold 4, dessert 5) on a new identity
        // table.
        AddPrinter(db, 1, Text(Res.Const.ENUM_PREPARATION_TYPE_BAR), "BarPrinterName");
        AddPrinter(db, 2, Text(Res.Const.ENUM_PREPARATION_TYPE_KITCHEN), "KitchenPrinterName");
        AddPrinter(db, 3, Text(Res.Const.ENUM_PREPARATION_TYPE_WARM_KITCHEN), "WarmPrinterName");
        AddPrinter(db, 4, Text(Res.Const.ENUM_PREPARATION_TYPE_COLD_KITCHEN), "ColdPrinterName");
        AddPrinter(db, 5, Text(Res.Const.ENUM_PREPARATION_TYPE_DESSERT), "DessertPrinterName");

        // An empty suffix reads the MasterPrinterName/IncludeXInMaster columns; the suffix "2"
        // reads MasterPrinter2Name/IncludeXInMaster2.
        AddMasterPrinter(db, Text(Res.Msg.MSG_MASTER_PRINTER_NAME), "");
        AddMasterPrinter(db, Text(Res.Msg.MSG_MASTER_PRINTER_2_NAME), "2");
    }

    /// <summary>
    /// Works in three statements using a marker. Each new KitchenPrinter first gets its Pos Id as
    /// its Name. That lets the second statement find exactly the rows just inserted (Name equal to
    /// PosId as text) and link them to preparationTypeId. The third statement then overwrites the
    /// marker with the localized name. Earlier batches are already renamed, so they no longer
    /// match. For example, Pos 3 with BarPrinterName 'EPSON' yields a row Name '3' linked to type
    /// 1, which is then renamed to the bar text.
    /// </summary>
    private void AddPrinter(IDBContext db, int preparationTypeId, string printerName, string printerColumnName)
    {
        // printerColumnName is a column name placed directly into the SQL. Null and empty values
        // in that column produce no printer.
        db.ExecuteNonQuery(StringExtensions.F(@"
				insert into KitchenPrinter (Name, SystemPrinter, PosId)
				select Id, {0}, Id from Pos where {0} <> '' and {0} is not null", printerColumnName));

        db.ExecuteNonQuery(StringExtensions.F(@"
				insert into KitchenPrinterPreparationType(KitchenPrinterId, PreparationTypeId)
				select Id, {0} from KitchenPrinter where Name = cast(PosId as nvarchar(10))", preparationTypeId));
        db.ExecuteNonQuery(StringExtensions.F("update KitchenPrinter set Name = '{0}' where Name = cast(PosId as nvarchar(10))", EscapeSql(printerName)));
    }

    /// <summary>
    /// Creates one master printer per POS that has a master printer name and at least one Include
    /// flag set. It reuses AddPrinter's marker technique: the Name first holds the Pos Id, then
    /// receives the localized name.
    /// </summary>
    private void AddMasterPrinter(IDBContext db, string printerName, string columnSuffix)
    {
        db.ExecuteNonQuery(StringExtensions.F(@"
				insert into KitchenPrinter (Name, SystemPrinter, PosId)
				select Id, MasterPrinter{0}Name, Id
				from Pos 
				where MasterPrinter{0}Name <> '' and MasterPrinter{0}Name is not null
					and (IncludeBarInMaster{0} = 1 or IncludeKitchenInMaster{0} = 1 
						or IncludeWarmInMaster{0} = 1 or IncludeColdInMaster{0} = 1
						or IncludeDessertInMaster{0} = 1)", columnSuffix));

        // Adds one junction row per Include flag set to 1, using the fixed type ids 1 to 5. For
        // example, Pos 4 with IncludeBarInMaster = 1 and IncludeDessertInMaster = 1 links its
        // master printer to types 1 and 5. The join on Name = Pos Id only finds printers still
        // carrying the marker.
        db.ExecuteNonQuery(StringExtensions.F(@"
				insert into KitchenPrinterPreparationType(KitchenPrinterId, PreparationTypeId)
				select kp.Id, 1 from KitchenPrinter kp inner join Pos p on kp.Name = cast(p.Id as nvarchar(10)) where p.IncludeBarInMaster{0} = 1
				union select kp.Id, 2 from KitchenPrinter kp inner join Pos p on kp.Name = cast(p.Id as nvarchar(10)) where p.IncludeKitchenInMaster{0} = 1
				union select kp.Id, 3 from KitchenPrinter kp inner join Pos p on kp.Name = cast(p.Id as nvarchar(10)) where p.IncludeWarmInMaster{0} = 1
				union select kp.Id, 4 from KitchenPrinter kp inner join Pos p on kp.Name = cast(p.Id as nvarchar(10)) where p.IncludeColdInMaster{0} = 1
				union select kp.Id, 5 from KitchenPrinter kp inner join Pos p on kp.Name = cast(p.Id as nvarchar(10)) where p.IncludeDessertInMaster{0} = 1", columnSuffix));

        // Renames the marker rows. Without this, a later AddMasterPrinter call would also match
        // them through the Name join.
        db.ExecuteNonQuery(StringExtensions.F("update KitchenPrinter set Name = '{0}' where Name = cast(PosId as nvarchar(10))", EscapeSql(printerName)));
    }

    /// <summary>
    /// The table has a unique (DeletionDate, Name) pair, so two live types cannot share a name. The
    /// five inserts below run in a fixed order because other steps refer to their identity values 1
    /// to 5.
    /// </summary>
    private void CreatePreparationType(IDBContext db)
    {
        db.ExecuteNonQuery(@"
				create table PreparationType (
				   Id INT IDENTITY NOT NULL,
				   DeletionDate DATETIME null,
				   Name NVARCHAR(100) not null,
				   primary key (Id),
				  unique (DeletionDate, Name)
				)"
        );

        // The localized text is escaped because it is placed inside a quoted literal.
        db.ExecuteNonQuery($"insert into PreparationType(Name) values('{EscapeSql(Text(Res.Const.ENUM_PREPARATION_TYPE_BAR))}')");
        db.ExecuteNonQuery($"insert into PreparationType(Name) values('{EscapeSql(Text(Res.Const.ENUM_PREPARATION_TYPE_KITCHEN))}')");
        db.ExecuteNonQuery($"insert into PreparationType(Name) values('{EscapeSql(Text(Res.Const.ENUM_PREPARATION_TYPE_WARM_KITCHEN))}')");
        db.ExecuteNonQuery($"insert into PreparationType(Name) values('{EscapeSql(Text(Res.Const.ENUM_PREPARATION_TYPE_COLD_KITCHEN))}')");
        db.ExecuteNonQuery($"insert into PreparationType(Name) values('{EscapeSql(Text(Res.Const.ENUM_PREPARATION_TYPE_DESSERT))}')");
    }

    /// <summary>
    /// Turns the old PreparationType columns on TicketLine and TicketLineAddin into nullable
    /// foreign keys to PreparationType.
    /// </summary>
    private void AddPreparationTypeIdToTickets(IDBContext db)
    {
        // The type is changed before the rename, so AlterColumnType is called with the old column
        // name.
        db.AlterColumnType("TicketLine", "PreparationType", "int");
        db.RenameColumn("TicketLine", "PreparationType", "PreparationTypeId");
        // Old value 0 has no matching PreparationType row, because identity ids start at 1. It is
        // cleared before the foreign key is added, or the constraint creation would fail.
        db.ExecuteNonQuery("update TicketLine set PreparationTypeId = null where PreparationTypeId = 0");
        db.AddForeignKey("FK_TicketLine_PreparationTypeId_PreparationType", "TicketLine", "PreparationTypeId", "PreparationType");

        db.AlterColumnType("TicketLineAddin", "PreparationType", "int");
        db.RenameColumn("TicketLineAddin", "PreparationType", "PreparationTypeId");
        db.ExecuteNonQuery("update TicketLineAddin set PreparationTypeId = null where PreparationTypeId = 0");
        db.AddForeignKey("FK_TicketLineAddin_PreparationTypeId_PreparationType", "TicketLineAddin", "PreparationTypeId", "PreparationType");
    }

    /// <summary>
    /// Applies the same convert, rename, zero-to-null and foreign-key sequence to
    /// Product.PreparationType, which gives Product.PreparationTypeId.
    /// </summary>
    private void AddPreparationTypeToProduct(IDBContext db)
    {
        db.AlterColumnType("Product", "PreparationType", "int");
        db.RenameColumn("Product", "PreparationType", "PreparationTypeId");
        db.ExecuteNonQuery("update Product set PreparationTypeId = null where PreparationTypeId = 0");
        db.AddForeignKey("FK_Product_PreparationTypeId_PreparationType", "Product", "PreparationTypeId", "PreparationType");
    }

    /// <summary>
    /// Creates the four default orders with Priority 1 to 4. On a new identity table their ids are
    /// also 1 to 4, and the later update statements depend on those exact ids.
    /// </summary>
    private void CreatePreparationOrder(IDBContext db)
    {
        db.ExecuteNonQuery(@"
				create table PreparationOrder (
				   Id INT IDENTITY NOT NULL,
				   DeletionDate DATETIME null,
				   Name NVARCHAR(100) not null,
				   Priority int not null,
				   primary key (Id),
				  unique (DeletionDate, Name)
				)"
        );

        db.ExecuteNonQuery($"insert into PreparationOrder(Name, Priority) values('{EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_BEVERAGES))}', 1)");
        db.ExecuteNonQuery($"insert into PreparationOrder(Name, Priority) values('{EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_STARTERS))}', 2)");
        db.ExecuteNonQuery($"insert into PreparationOrder(Name, Priority) values('{EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_MAIN_COURSES))}', 3)");
        db.ExecuteNonQuery($"insert into PreparationOrder(Name, Priority) values('{EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_DESSERTS))}', 4)");
    }

    /// <summary>
    /// Adds a nullable PreparationOrderId to Product. Only products that already have a preparation
    /// type receive a value.
    /// </summary>
    private void AddPreparationOrderToProducts(IDBContext db)
    {
        db.AddNullColumn("Product", "PreparationOrderId", "int");
        // Id 2 is the second row inserted by CreatePreparationOrder. Products with no preparation
        // type stay null.
        db.ExecuteNonQuery("update Product set PreparationOrderId = 2 where PreparationTypeId is not null");
        db.AddForeignKey("FK_Product_PreparationOrderId_PreparationOrder", "Product", "PreparationOrderId", "PreparationOrder");
    }

    /// <summary>
    /// Replaces MenuGroup's old integer PreparationOrder with a foreign key. The new value is the
    /// old one plus 2, so old 0 maps to id 2, 1 to 3 and 2 to 4. Any old value that maps outside 1
    /// to 4 would make the foreign key creation fail.
    /// </summary>
    private void AddPreparationOrderToMenuGroups(IDBContext db)
    {
        db.AddNullColumn("MenuGroup", "PreparationOrderId", "int");
        db.ExecuteNonQuery("update MenuGroup set PreparationOrderId = PreparationOrder + 2");
        db.AddForeignKey("FK_MenuGroup_PreparationOrderId_PreparationOrder", "MenuGroup", "PreparationOrderId", "PreparationOrder");
        // The old column is dropped only after its values have been translated.
        db.RemoveColumn("MenuGroup", "PreparationOrder");
    }

    /// <summary>
    /// Changes TicketLine.PreparationOrder into a foreign key and adds DefaultPreparationOrderId
    /// columns to lines and add-ins. This relies on PreparationTypeId existing, which
    /// AddPreparationTypeIdToTickets creates earlier in Up.
    /// </summary>
    private void AddPreparationOrderToTickets(IDBContext db)
    {
        db.AlterColumnType("TicketLine", "PreparationOrder", "int");
        db.RenameColumn("TicketLine", "PreparationOrder", "PreparationOrderId");
        // Lines without a preparation type lose their order entirely. This runs before the shift
        // below so that the shift only touches typed lines.
        db.ExecuteNonQuery("update TicketLine set PreparationOrderId = null where PreparationTypeId is null");
        // Typed lines shift by one, so old 0 becomes id 1, old 1 becomes id 2 and so on. This
        // offset differs from the +2 used for menu groups.
        db.ExecuteNonQuery("update TicketLine set PreparationOrderId  = PreparationOrderId + 1 where PreparationTypeId is not null");
        db.AddForeignKey("FK_TicketLine_PreparationOrderId_PreparationOrder", "TicketLine", "PreparationOrderId", "PreparationOrder");

        // Each line's default starts equal to its converted order. The defaults are copied after
        // the conversion, so they hold new ids, not old values.
        db.AddNullColumn("TicketLine", "DefaultPreparationOrderId", "int");
        db.ExecuteNonQuery("update TicketLine set DefaultPreparationOrderId = PreparationOrderId");
        db.AddForeignKey("FK_TicketLine_DefaultPreparationOrderId_PreparationOrder", "TicketLine", "DefaultPreparationOrderId", "PreparationOrder");

        db.AddNullColumn("TicketLineAddin", "DefaultPreparationOrderId", "int");
        // Each add-in takes its default from its parent TicketLine, matched by TicketLineId. An
        // add-in whose parent line has a null order gets null.
        db.ExecuteNonQuery("update TicketLineAddin  set DefaultPreparationOrderId = (select l.PreparationOrderId from TicketLine l where l.Id = TicketLineId)");
        db.AddForeignKey("FK_TicketLineAddin_DefaultPreparationOrderId_PreparationOrder", "TicketLineAddin", "DefaultPreparationOrderId", "PreparationOrder");
    }

    /// <summary>
    /// Creates the counter table and seeds one row with LastNumber 0, so a reader can update that
    /// row without inserting first.
    /// </summary>
    private void AddPreparationCounter(IDBContext db)
    {
        db.ExecuteNonQuery(@"
		create table PreparationCounter(
			Id INT IDENTITY NOT NULL,
			LastNumber INT NOT NULL,
			primary key(Id))");

        db.ExecuteNonQuery("insert into PreparationCounter(LastNumber) values(0)");
    }

    /// <summary>
    /// Adds a nullable PreparationNumber column to Ticket. Existing tickets keep it null.
    /// </summary>
    private void AddPreparationNumberColumnToTicket(IDBContext db)
    {
        db.AddNullColumn("Ticket", "PreparationNumber", "int");
    }
    
    /// <summary>
    /// Turns display profiles from a single active row selected by ProfileType into named,
    /// soft-deletable profiles that each Pos references. The columns ProfileType and IsActive are
    /// read here before they are dropped at the end.
    /// </summary>
    private void AddDisplayProfilesPerPos(IDBContext db)
    {
        // Adds Name as NOT NULL with the placeholder default "Test", then overwrites it for the
        // basic (B), full (F) and custom (C) rows. Rows of any other ProfileType keep the
        // placeholder.
        db.AddNotNullColumn("DisplayProfile", "Name", "NVARCHAR(120)", "Test");
        db.ExecuteNonQuery(StringExtensions.F("update DisplayProfile set Name = '{0}' where ProfileType = 'B'", EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_BASIC_DISPLAY_PROFILE))));
        db.ExecuteNonQuery(StringExtensions.F("update DisplayProfile set Name = '{0}' where ProfileType = 'F'", EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_FULL_DISPLAY_PROFILE))));
        db.ExecuteNonQuery(StringExtensions.F("update DisplayProfile set Name = '{0}' where ProfileType = 'C'", EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_CUSTOM_DISPLAY_PROFILE))));
        db.AddNullColumn("DisplayProfile", "DeletionDate", "DateTime");
        // The unique (Name, DeletionDate) constraint is added after the names are set.
        // SaveDisplayProfile looks profiles up by Name, so names must be distinct.
        db.ExecuteNonQuery("alter table DisplayProfile add constraint UQ_NAME_DELETION_DATE UNIQUE (Name, DeletionDate)");

        // Existing rows get Type 0. The smartphone row inserted next uses Type 1 and IsActive 0,
        // and is later found by its name and its Type.
        db.AddNotNullColumn("DisplayProfile", "Type", "NVARCHAR(1)", 0);
        db.ExecuteNonQuery(StringExtensions.F("insert into DisplayProfile (Type, Name, IsActive, ProfileType) values (1, '{0}', 0, 'X')", EscapeSql(Text(Res.Const.DEFAULT_DATA_LOADER_SMARTPHONE_DISPLAY_PROFILE))));
        
        // Writes the action buttons for the basic, full and smartphone profiles. The custom
        // profile gets no buttons from this method.
        SaveDisplayProfile(db, Text(Res.Const.DEFAULT_DATA_LOADER_BASIC_DISPLAY_PROFILE), CreateBasicPC());
        SaveDisplayProfile(db, Text(Res.Const.DEFAULT_DATA_LOADER_FULL_DISPLAY_PROFILE), CreateFullPC());
        SaveDisplayProfile(db, Text(Res.Const.DEFAULT_DATA_LOADER_SMARTPHONE_DISPLAY_PROFILE), DefaultDisplayProfiles.CreateSmartphone());
        
        // NOT NULL with default 1 means DisplayProfile id 1 must already exist when the foreign
        // key is added. The two updates then replace that default.
        db.AddNotNullColumn("Pos", "ActionDisplayProfileId", "integer", 1);
        db.AddForeignKey("FK_Pos_ActionDisplayProfileId_DisplayProfile", "Pos", "ActionDisplayProfileId", "DisplayProfile");
        // Pos rows of Type 0 take the single profile with IsActive = 1, and Type 1 rows take the
        // smartphone profile. Each scalar subquery must return at most one row, and a null result
        // would violate the NOT NULL column.
        db.ExecuteNonQuery("update Pos set ActionDisplayProfileId = (select Id from DisplayProfile where IsActive = 1) where Type = 0");
        db.ExecuteNonQuery($"update Pos set ActionDisplayProfileId = (select Id from DisplayProfile where Type = 1) where Type = 1");
        
        // ProfileType and IsActive are dropped only after the Pos updates above have finished
        // reading them.
        db.RemoveColumn("DisplayProfile", "ProfileType");
        db.RemoveColumn("DisplayProfile", "IsActive");
    }

    /// <summary>
    /// Finds the profile's Id by name, then inserts one row per button into the quick, common and
    /// other action tables. Each row's Position is the button's zero-based index in its list, so a
    /// repeated GUID still takes its own slot. SelectLocationActions is not written by this method.
    /// </summary>
    private void SaveDisplayProfile(IDBContext db, string name, ActionDisplayProfile profile)
    {
        // Convert.ToInt32 on a null result (no matching name) returns 0.
        int id = Convert.ToInt32(db.ExecuteScalar(StringExtensions.F("select Id from DisplayProfile where Name = '{0}'", EscapeSql(name))));

        // The queries are built lazily. They are only generated and run while the foreach below
        // enumerates them, in quick, common, other order.
        var quickActions = profile.QuickActions.Select((button, position) =>
            StringExtensions.F(@"
					insert into DisplayProfileQuickAction (DisplayProfileId, Position, ActionButtonId)
					values({0}, {1}, '{2}')", id, position, button));
        var commonActions = profile.CommonActions.Select((button, position) =>
            StringExtensions.F(@"
					insert into DisplayProfileCommonAction (DisplayProfileId, Position, ActionButtonId)
					values({0}, {1}, '{2}')", id, position, button));
        var otherActions = profile.OtherActions.Select((button, position) =>
            StringExtensions.F(@"
					insert into DisplayProfileOtherAction (DisplayProfileId, Position, ActionButtonId)
					values({0}, {1}, '{2}')", id, position, button));

        foreach (var actionQuery in quickActions.Concat(commonActions).Concat(otherActions))
        {
            db.ExecuteNonQuery(actionQuery);
        }
    }

    /// <summary>
    /// Adds a nullable self-referencing ParentFamilyId so that families can form a tree. Top-level
    /// families keep null.
    /// </summary>
    private void AddParentFamilyColumnToFamily(IDBContext db)
    {
        db.AddNullColumn("Family", "ParentFamilyId", "INTEGER");
        db.AddForeignKey("FK_Family_ParentFamilyId_Family", "Family", "ParentFamilyId", "Family");
    }

    /// <summary>
    /// Builds the PC "basic" profile in memory for SaveDisplayProfile. SetActions requires exactly
    /// 4 quick and 6 common actions, and a different count fails its Require checks. The same GUID
    /// occurs in many slots of the select-location and other lists.
    /// </summary>
    private static ActionDisplayProfile CreateBasicPC()
    {
        var profile = new PCActionDisplayProfile
            {
                Name = Text(Res.Const.DEFAULT_DATA_LOADER_BASIC_DISPLAY_PROFILE)
            };
        // The first argument is positional and fills SelectLocationActions. The named arguments
        // map to the remaining lists.
        profile.SetActions(
            new[] // selectLocationActions
            {
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{8B31410E-DC74-4253-A362-F90998EAD22C}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}"),
                    new Guid("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}"),
                    new Guid("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}"),
                    new Guid("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{243506DB-BAEA-447D-A8A7-69B59159940C}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}"),
                    new Guid("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}"),
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}"),
                    new Guid("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}")
                },
            quickActions: new[]
            {
                    new Guid("{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}"),
                    new Guid("{95A54825-0BCB-45a3-969E-4AA2F9EDD103}"),
                    new Guid("{4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1}"),
                    new Guid("{70CA4472-2B93-4152-8A51-0E7855B7460B}")
                },
            commonActions: new[]
            {
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{F074F325-4522-4c93-95EA-316F09724CEB}"),
                    new Guid("{8B31410E-DC74-4253-A362-F90998EAD22C}"),
                    new Guid("{6BD07A93-79F9-4d78-A82B-1A6009543E79}"),
                    new Guid("{7A96A1ED-2331-4d22-942C-1BD083B6816D}"),
                    new Guid("{E23C572D-E8CD-40af-8B17-FAA492B11C87}")
                },
            otherActions: new[]
            {
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}"),
                    new Guid("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}"),
                    new Guid("{6CF7246B-257C-445F-9FB2-17FBE916DDEA}"),
                    new Guid("{40B42EB9-FDA8-4A01-BBA0-87CD8649D877}"),
                    new Guid("{345E638C-0587-40A4-8183-FC396F52BA66}"),
                    new Guid("{D85F0DDC-8192-46bc-A71E-FACEC6BBD641}"),
                    new Guid("{4C9F8A93-76D2-4330-8E4C-7696FB8260C3}"),
                    new Guid("{1F5528BB-250B-4BDB-93E5-0A9F5F3DD6C9}"),
                    new Guid("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}"),
                    new Guid("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}"),
                    new Guid("{39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF}"),
                    new Guid("{4E6EB96B-FA1E-460f-8D98-4CF6E9F1B73F}"),
                    new Guid("{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}"),
                    new Guid("{317AB574-FDD6-4a3c-B05F-2FF524A0DD97}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}"),
                    new Guid("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}"),
                    new Guid("{46AFB238-6736-42ed-BF62-C48755AA364F}"),
                    new Guid("{109D1A70-2C7A-45C3-8124-CC3DE67DA464}"),
                    new Guid("{5F3E22CB-2B4E-46E6-BF05-168437E35183}"),
                    new Guid("{97CAA18E-85F9-4297-987A-3A9C2C787F81}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}"),
                    new Guid("{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}"),
                    new Guid("{3BE28070-2151-4be5-802E-BE23F849BC3D}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}"),
                    new Guid("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}"),
                    new Guid("{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}"),
                    new Guid("{37760ED5-D867-4B34-AC4B-655C27D9191B}"),
                    new Guid("{FF2C06C1-6219-4455-872A-3D0AF324D84E}"),
                    new Guid("{0613E5B0-B628-45d3-8EF4-54D214388CD9}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{C707EF14-BB93-46DC-9163-701494C156E1}"),
                    new Guid("{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}"),
                    new Guid("{3208E642-C860-4241-8F84-08CABB99C3E2}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}"),
                    new Guid("{63F310FF-7719-4fc1-93D3-DB06449C88B6}")
                });

        return profile;
    }

    /// <summary>
    /// Builds the PC "full" profile under the same SetActions count rules as CreateBasicPC. Its
    /// quick, common and other lists differ from the basic profile, but its select-location list is
    /// the same.
    /// </summary>
    private static ActionDisplayProfile CreateFullPC()
    {
        var profile = new PCActionDisplayProfile
            {
                Name = Text(Res.Const.DEFAULT_DATA_LOADER_FULL_DISPLAY_PROFILE)
            };
        profile.SetActions(
            new[] // selectLocationActions
            {
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{8B31410E-DC74-4253-A362-F90998EAD22C}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}"),
                    new Guid("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}"),
                    new Guid("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}"),
                    new Guid("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{243506DB-BAEA-447D-A8A7-69B59159940C}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}"),
                    new Guid("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}"),
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}"),
                    new Guid("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}")
                },
            quickActions: new[]
            {
                    new Guid("{EF584278-F107-4548-80C2-C453C3FB9689}"),
                    new Guid("{95A54825-0BCB-45a3-969E-4AA2F9EDD103}"),
                    new Guid("{4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1}"),
                    new Guid("{70CA4472-2B93-4152-8A51-0E7855B7460B}")
                },
            commonActions: new[]
            {
                    new Guid("{13950A43-E575-44B8-ACA4-B3006A4ED02F}"),
                    new Guid("{729D5BB5-6FE7-4fe2-9785-DAAAC57B8B28}"),
                    new Guid("{8B31410E-DC74-4253-A362-F90998EAD22C}"),
                    new Guid("{6BD07A93-79F9-4d78-A82B-1A6009543E79}"),
                    new Guid("{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}"),
                    new Guid("{E23C572D-E8CD-40af-8B17-FAA492B11C87}")
                },
            otherActions: new[]
            {
                    new Guid("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}"),
                    new Guid("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}"),
                    new Guid("{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}"),
                    new Guid("{243506DB-BAEA-447D-A8A7-69B59159940C}"),
                    new Guid("{345E638C-0587-40A4-8183-FC396F52BA66}"),
                    new Guid("{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}"),
                    new Guid("{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}"),
                    new Guid("{4C9F8A93-76D2-4330-8E4C-7696FB8260C3}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{13BF4579-2370-4448-A0C6-3F867E0BE0A3}"),
                    new Guid("{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}"),
                    new Guid("{A7131F37-D9DD-4b29-BA1C-872F13CC6707}"),
                    new Guid("{39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF}"),
                    new Guid("{4E6EB96B-FA1E-460f-8D98-4CF6E9F1B73F}"),
                    new Guid("{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}"),
                    new Guid("{317AB574-FDD6-4a3c-B05F-2FF524A0DD97}"),
                    new Guid("{DEC524DA-56FE-4b86-815F-2C75B1BB9CBD}"),
                    new Guid("{A8DC8D02-3D4E-4836-81D5-6814CE1B0D9A}"),
                    new Guid("{D85F0DDC-8192-46bc-A71E-FACEC6BBD641}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{AC1F78D0-76D5-47af-9192-D4691EBFB944}"),
                    new Guid("{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}"),
                    new Guid("{B8DC9BCA-4CEB-464f-B88B-7FB877937819}"),
                    new Guid("{46AFB238-6736-42ed-BF62-C48755AA364F}"),
                    new Guid("{109D1A70-2C7A-45C3-8124-CC3DE67DA464}"),
                    new Guid("{5F3E22CB-2B4E-46E6-BF05-168437E35183}"),
                    new Guid("{97CAA18E-85F9-4297-987A-3A9C2C787F81}"),
                    new Guid("{B76DF138-9C30-497E-A24E-A8DD20D82759}"),
                    new Guid("{3BE28070-2151-4be5-802E-BE23F849BC3D}"),
                    new Guid("{C707EF14-BB93-46DC-9163-701494C156E1}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{312577B3-7E04-4291-A17A-39C17901F810}"),
                    new Guid("{1ED093E4-4EB7-4f28-8470-A071EB69F37C}"),
                    new Guid("{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}"),
                    new Guid("{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}"),
                    new Guid("{37760ED5-D867-4B34-AC4B-655C27D9191B}"),
                    new Guid("{FF2C06C1-6219-4455-872A-3D0AF324D84E}"),
                    new Guid("{0613E5B0-B628-45d3-8EF4-54D214388CD9}"),
                    new Guid("{F074F325-4522-4c93-95EA-316F09724CEB}"),
                    new Guid("{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}"),
                    new Guid("{7A96A1ED-2331-4d22-942C-1BD083B6816D}"),
                    new Guid("{ACA17932-E0EF-4313-A193-A186B8381BB3}"),
                    new Guid("{55956D5D-BA8D-4B16-927A-2EE915FFF4DE}"),
                    new Guid("{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}"),
                    new Guid("{63F310FF-7719-4fc1-93D3-DB06449C88B6}")
                });

        return profile;
    }

    /// <summary>
    /// Private concrete profile that reports PosType.Computer and enforces the fixed button counts
    /// used by the two PC builders above.
    /// </summary>
    private class PCActionDisplayProfile : ActionDisplayProfile
    {
        public override PosType Type => PosType.Computer;

        /// <summary>
        /// Validates all four lists before assigning any of them, so a failed check leaves the
        /// profile's properties as they were. Count() enumerates each sequence, so a lazily
        /// evaluated argument is evaluated once here and again wherever it is later read.
        /// </summary>
        public override void SetActions(IEnumerable<Guid> selectLocationActions, IEnumerable<Guid> quickActions, IEnumerable<Guid> commonActions, IEnumerable<Guid> otherActions)
        {
            // The quick list must hold exactly 4 entries and the common list exactly 6. The other
            // and select-location lists only need to be non-null and may have any length.
            CALVILIO.Common.DBC.Check.Require(quickActions != null && quickActions.Count() == 4, "Debe haber exactamente 4 acciones rápidas");
            CALVILIO.Common.DBC.Check.Require(commonActions != null && commonActions.Count() == 6, "Debe haber exactamente 6 acciones comunes");
            CALVILIO.Common.DBC.Check.Require(otherActions != null, "Las otras acciones no pueden ser null");
            CALVILIO.Common.DBC.Check.Require(selectLocationActions != null, "Las acciones de la pantalla de seleccionar mesa no pueden ser null");

            SelectLocationActions = selectLocationActions;
            QuickActions = quickActions;
            CommonActions = commonActions;
            OtherActions = otherActions;
        }
    }
}
}
