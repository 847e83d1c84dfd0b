/*
 * Adds surcharge support to VAT rates, customers, suppliers, tickets and incoming delivery notes.
 * It then replaces the CustomTemplate and TemplateElement tables with PrintTemplate,
 * EscPosTemplate, EscPosTemplateElement and RdlTemplate, and adds printer, print-default and
 * sale-location columns to Pos. Up must run its steps in order: parent tables are created first,
 * old rows are copied keeping their Ids, foreign keys are moved onto the new tables, and only then
 * are the old tables dropped. HasBeenApplied reports the migration as applied once
 * Vat.SurchargeRate, added in the first step, exists.
 */
using System;
using System.Linq;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_6_0_0 : Migration
	{ 
		protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("Vat", "SurchargeRate");
        }

        protected override void Up(IDBContext db)
        {
            
            AddSurcharge(db);

            // Creation order follows the foreign keys: EscPosTemplate and RdlTemplate reference
            // PrintTemplate, and EscPosTemplateElement references EscPosTemplate, so each parent
            // must exist before its child's constraint is added.
            CreatePrintTemplateTable(db);
            CreateEscPosTemplateTable(db);
            CreateEscPosTemplateElementTable(db);
            CreateRdlTemplateTable(db);
            // The copy must come before the element foreign keys are moved, because the new
            // constraints need EscPosTemplateElement rows whose Ids match the existing
            // ImageElement and TextElement rows.
            CopyOldCustomTemplatesToNewPrintTables(db);
            UpdateForeignKeysInImageElement(db);
            UpdateForeignKeysInTextElement(db);
            UpdatePosForeignKeys(db);
            DropTemplateElementTable(db);
            DropCustomTemplateTable(db);
            AddCashdrawerPrinterToPos(db);
            AddDefaultWhenPrintToPos(db);
			AddDefaulLocationToPos(db);
       }

		private static void AddDefaulLocationToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "DefaultSaleCenterId", "int");
			db.AddNullColumn("Pos", "DefaultSaleCenterName", "nvarchar(120)");
			db.AddNullColumn("Pos", "DefaultSaleLocationName", "nvarchar(120)");
		}

		private static void AddDefaultWhenPrintToPos(IDBContext db)
		{
			// The Never default lets the NOT NULL column be added to existing rows; the update
			// then overwrites every row with that row's WhenPrint value.
			db.AddNotNullColumn("Pos", "DefaultWhenPrint", "int", WhenPrint.Never);
			db.ExecuteNonQuery(@"update [Pos] set DefaultWhenPrint = WhenPrint");
		}

		private static void AddCashdrawerPrinterToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "CashdrawerPrinter", "nvarchar(80)");
			// Only Pos rows with Type 0 receive a cash drawer printer, copied from
			// TicketSettingsPrinterName; every other row keeps null.
			db.ExecuteNonQuery(
@"UPDATE [Pos] SET CashdrawerPrinter = TicketSettingsPrinterName where [Type] = 0");
		}

		private static void DropTemplateElementTable(IDBContext db)
		{
			db.DeleteTable("TemplateElement");
		}

		private static void DropCustomTemplateTable(IDBContext db)
		{
			db.DeleteTable("CustomTemplate");
		}

		private static void CopyOldCustomTemplatesToNewPrintTables(IDBContext db)
		{
			// IDENTITY_INSERT allows explicit values in the identity column, so each PrintTemplate
			// keeps its old CustomTemplate Id and the renamed Pos template columns still match.
			// SQL Server allows it on only one table at a time per session, which is why it is
			// switched off before the next table.
			db.ExecuteNonQuery("SET IDENTITY_INSERT [PrintTemplate] ON");
			// ShowVatDetail has no source column, so every copied template gets 1.
			db.ExecuteNonQuery(
			@"INSERT INTO [PrintTemplate]([Id], [Name], [ShowTicketNotPaid], [ShowFreeLines], [ShowTime], [IncludeCompanyDataInInvoices], [ShowVatDetail], [ShowTableCompanions])
					SELECT [Id], [Name], [ShowTicketNotPaid], [ShowFreeLines], [ShowTime], [IncludeCompanyDataInInvoices], 1, [ShowTableCompanions]
					FROM [CustomTemplate]");
			db.ExecuteNonQuery("SET IDENTITY_INSERT [PrintTemplate] OFF");

			// Each old template gets one EscPosTemplate row with the same Id; EscPosTemplate has
			// no identity column, so no IDENTITY_INSERT is needed here.
			db.ExecuteNonQuery(
			@"INSERT INTO [EscPosTemplate] ([PrintTemplateId], [ConfigurationId]) 
					SELECT [Id], [ConfigurationId] 
					FROM [CustomTemplate]");

			db.ExecuteNonQuery("SET IDENTITY_INSERT [EscPosTemplateElement] ON");
			// Header and footer ids stay valid because EscPosTemplate.PrintTemplateId equals the
			// old CustomTemplate Id.
			db.ExecuteNonQuery(
			@"INSERT INTO [EscPosTemplateElement] ([Id], [TemplateHeaderId], [TemplateHeaderIndex], [TemplateFooterId], [TemplateFooterIndex])
					SELECT [Id], [CustomTemplateHeaderId], [CustomTemplateHeaderIndex], [CustomTemplateFooterId], [CustomTemplateFooterIndex] 
					FROM [TemplateElement]");
			db.ExecuteNonQuery("SET IDENTITY_INSERT [EscPosTemplateElement] OFF");
		}

		private static void UpdatePosForeignKeys(IDBContext db)
		{
			// The old constraints are dropped before the columns are renamed and before
			// CustomTemplate is deleted. The new constraints on PrintTemplate hold because the
			// copied Ids match.
			db.DropConstraint("Pos", "FK_Pos_InvoiceCustomTemplateId_CustomTemplate");
			db.DropConstraint("Pos", "FK_Pos_TicketCustomTemplateId_CustomTemplate");
			db.RenameColumn("Pos", "InvoiceCustomTemplateId", "InvoicePrintTemplateId");
			db.RenameColumn("Pos", "TicketCustomTemplateId", "TicketPrintTemplateId");

			db.ExecuteNonQuery(
@"ALTER TABLE [Pos] ADD CONSTRAINT [FK_Pos_InvoicePrintTemplateId_PrintTemplate] FOREIGN KEY ([InvoicePrintTemplateId])
	REFERENCES [PrintTemplate] ([Id])");

			db.ExecuteNonQuery(
@"ALTER TABLE [Pos] ADD CONSTRAINT [FK_Pos_TicketPrintTemplateId_PrintTemplate] FOREIGN KEY ([TicketPrintTemplateId])
	REFERENCES [PrintTemplate] ([Id])");
		}

		private static void UpdateForeignKeysInImageElement(IDBContext db)
		{
			// The element's Id column is also its foreign key, so the link is moved from
			// TemplateElement to EscPosTemplateElement.
			db.DropConstraint("ImageElement", "FK_ImageElement_Id_TemplateElement");

			db.ExecuteNonQuery(
@"ALTER TABLE [ImageElement] ADD CONSTRAINT [FK_ImageElement_Id_EscPosTemplateElement] FOREIGN KEY ([Id]) 
	REFERENCES [EscPosTemplateElement] ([Id])");
		}
				
		private static void UpdateForeignKeysInTextElement(IDBContext db)
		{
			db.DropConstraint("TextElement", "FK_TextElement_Id_TemplateElement");

			db.ExecuteNonQuery(
@"ALTER TABLE [TextElement] ADD CONSTRAINT [FK_TextElement_Id_EscPosTemplateElement] FOREIGN KEY ([Id]) 
	REFERENCES [EscPosTemplateElement] ([Id])");
		}

		private static void CreateRdlTemplateTable(IDBContext db)
		{
			db.ExecuteNonQuery(
@"
CREATE TABLE [RdlTemplate](
	[PrintTemplateId] [int] NOT NULL,
	[FileName] [nvarchar](255) NOT NULL,
	[HeaderContent] [text] NOT NULL,
	[FooterContent] [text] NOT NULL,
PRIMARY KEY([PrintTemplateId] ASC))
");

			db.ExecuteNonQuery(
@"ALTER TABLE [RdlTemplate] ADD CONSTRAINT [FK_RdlTemplate_PrintTemplateId_PrintTemplate] FOREIGN KEY ([PrintTemplateId]) 
	REFERENCES [PrintTemplate] ([Id])");
		}

		private static void CreateEscPosTemplateElementTable(IDBContext db)
		{
			db.ExecuteNonQuery(
@"
CREATE TABLE [EscPosTemplateElement](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[TemplateHeaderId] [int] NULL,
	[TemplateHeaderIndex] [int] NULL,
	[TemplateFooterId] [int] NULL,
	[TemplateFooterIndex] [int] NULL,
PRIMARY KEY([Id] ASC))
");
			db.ExecuteNonQuery(
@"ALTER TABLE [EscPosTemplateElement] ADD CONSTRAINT [FK_EscPosTemplateElement_TemplateFooterId_EscPosTemplate] FOREIGN KEY ([TemplateFooterId]) 
	REFERENCES [EscPosTemplate] ([PrintTemplateId])");

			db.ExecuteNonQuery(
@"ALTER TABLE [EscPosTemplateElement] ADD CONSTRAINT [FK_EscPosTemplateElement_TemplateHeaderId_EscPosTemplate] FOREIGN KEY ([TemplateHeaderId]) 
	REFERENCES [EscPosTemplate] ([PrintTemplateId])");
		}

		private static void CreateEscPosTemplateTable(IDBContext db)
		{
			// PrintTemplateId is both key and foreign key, so each PrintTemplate has at most one
			// EscPosTemplate row.
			db.ExecuteNonQuery(
@"
CREATE TABLE [EscPosTemplate](
	[PrintTemplateId] [int] NOT NULL,
	[ConfigurationId] [uniqueidentifier] NOT NULL,
PRIMARY KEY([PrintTemplateId] ASC))
");

			db.ExecuteNonQuery(
@"ALTER TABLE [EscPosTemplate] ADD CONSTRAINT [FK_EscPosTemplate_PrintTemplateId_PrintTemplate] FOREIGN KEY ([PrintTemplateId]) 
	REFERENCES [PrintTemplate] ([Id])");
		}

		private static void CreatePrintTemplateTable(IDBContext db)
		{
			db.ExecuteNonQuery(
@"
CREATE TABLE [PrintTemplate](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Name] [nvarchar](120) NOT NULL,
	[ShowTicketNotPaid] [bit] NOT NULL,
	[ShowFreeLines] [bit] NOT NULL,
	[ShowTime] [bit] NOT NULL,
	[IncludeCompanyDataInInvoices] [bit] NOT NULL,
	[ShowVatDetail] [bit] NOT NULL,	
	[ShowTableCompanions] [bit] NOT NULL,
PRIMARY KEY([Id] ASC))
");

			// Because names must be unique, the copy from CustomTemplate fails if two old
			// templates share a name.
			db.ExecuteNonQuery(
@"ALTER TABLE [PrintTemplate] ADD CONSTRAINT [UQ_PRINT_TEMPLATE_NAME] UNIQUE ([Name])");
		}
		
		private static void AddSurcharge(IDBContext db)
        {
            AddSurchargeToVat(db);
            AddSurchargeToCustomer(db);
            AddSurchargeToSupplier(db);
            AddSurchargeToTicket(db);
            AddSurchargeToIncomingDeliveryNotes(db);
            AddSupplierSnapshotToIncomingDeliveryNote(db);
        }

        private static void AddSupplierSnapshotToIncomingDeliveryNote(IDBContext db)
        {
            // Each column gets a default ('' or 0) so it can be NOT NULL on a table that already
            // has rows. The update below fills the supplier fields from the current Supplier row;
            // a note with no matching supplier gets '' through isnull. ApplySurcharge is not
            // copied and stays 0.
            db.AddNotNullColumn("IncomingDeliveryNote", "SupplierFiscalName", "nvarchar(100)", "");
            db.AddNotNullColumn("IncomingDeliveryNote", "SupplierCif", "nvarchar(100)", "");
            db.AddNotNullColumn("IncomingDeliveryNote", "ApplySurcharge", "bit", 0);
            db.AddNotNullColumn("IncomingDeliveryNote", "SupplierStreet", "nvarchar(100)", "");
            db.AddNotNullColumn("IncomingDeliveryNote", "SupplierCity", "nvarchar(100)", "");
            db.AddNotNullColumn("IncomingDeliveryNote", "SupplierRegion", "nvarchar(100)", "");
            db.AddNotNullColumn("IncomingDeliveryNote", "SupplierZipCode", "nvarchar(100)", "");

            // Setear SupplierFiscalName y SupplierCif con los datos actuales
            db.ExecuteNonQuery(@"
update IncomingDeliveryNote
set
	SupplierFiscalName = isnull(s.FiscalName, ''),
	SupplierCif = isnull(s.Cif, ''),
	SupplierStreet = isnull(s.Street, ''),
	SupplierCity = isnull(s.City, ''),
	SupplierRegion = isnull(s.Region, ''),
	SupplierZipCode = isnull(s.ZipCode, '')
from IncomingDeliveryNote n 
	left outer join Supplier s
	on n.SupplierId = s.Id");
        }

        private static void AddSurchargeToSupplier(IDBContext db)
        {
            db.AddNotNullColumn("Supplier", "ApplySurcharge", "bit", 0);
        }

        private static void AddSurchargeToCustomer(IDBContext db)
        {
            db.AddNotNullColumn("Customer", "ApplySurcharge", "bit", 0);
        }

        private static void AddSurchargeToVat(IDBContext db)
        {
            // Existing rows start at 0, and each update changes a row only when both its Name and
            // VatRate match. A row named 'General' with VatRate 0.18 gets 0.04; a row that matches
            // no pair keeps 0.
            db.AddNotNullColumn("Vat", "SurchargeRate", "decimal(12,4)", 0m);
            // Setear surcharges a los IVA actuales
            db.ExecuteNonQuery("update Vat set SurchargeRate = 0 where Name = 'Exento' and VatRate = 0");
            db.ExecuteNonQuery("update Vat set SurchargeRate = 0.005 where Name = 'Super reducido' and VatRate = 0.04");
            db.ExecuteNonQuery("update Vat set SurchargeRate = 0.01 where Name = 'Reducido' and VatRate = 0.08");
            db.ExecuteNonQuery("update Vat set SurchargeRate = 0.04 where Name = 'General' and VatRate = 0.18");
        }

        private static void AddSurchargeToTicket(IDBContext db)
        {
            // Rates use decimal(12,4) and amounts use decimal(12,3). Ticket.ApplySurcharge is
            // nullable with no default, unlike the Customer and Supplier columns.
            db.AddNotNullColumn("TicketLineAddin", "SurchargeRate", "decimal(12,4)", 0m);
            db.AddNotNullColumn("TicketLine", "SurchargeRate", "decimal(12,4)", 0m);
            db.AddNullColumn("Ticket", "ApplySurcharge", "bit");
            db.AddNotNullColumn("Ticket", "Surcharge", "decimal(12,3)", 0m);
            // i runs from 1 to 10, so FormatWith produces Tax1Surcharge through Tax10Surcharge
            // plus the matching SurchargeRate columns.
            for (int i = 1; i <= 10; i++)
            {
                db.AddNotNullColumn("Ticket", "Tax{0}Surcharge".FormatWith(i), "decimal(12,3)", 0m);
                db.AddNotNullColumn("Ticket", "Tax{0}SurchargeRate".FormatWith(i), "decimal(12,4)", 0m);
            }
        }

        private static void AddSurchargeToIncomingDeliveryNotes(IDBContext db)
        {
            db.AddNotNullColumn("IncomingDeliveryNoteLine", "SurchargeRate", "decimal(12,4)", 0m);
            db.AddNotNullColumn("IncomingDeliveryNote", "Surcharge", "decimal(12,3)", 0m);
            // Adds VatRate, Surcharge and SurchargeRate for slots 1 to 10. Each VatRate is then
            // back-filled as round(TaxNTax/TaxNGross, 2), with 0 when gross is 0 to avoid dividing
            // by zero; Tax1Tax 7.96 with Tax1Gross 100 gives 0.0796, stored as 0.08.
            for (int i = 1; i <= 10; i++)
            {
                // Existían columnas Tax1Gross, Tax1Net, Tax1Tax, etc pero no los VatRate
                db.AddNotNullColumn("IncomingDeliveryNote", "Tax{0}VatRate".FormatWith(i), "decimal(12,3)", 0m);
                db.AddNotNullColumn("IncomingDeliveryNote", "Tax{0}Surcharge".FormatWith(i), "decimal(12,3)", 0m);
                db.AddNotNullColumn("IncomingDeliveryNote", "Tax{0}SurchargeRate".FormatWith(i), "decimal(12,4)", 0m);
            }

            // El sistema para saber en que columna almacenar un iva busca en todas estas columnas y si alguna tiene el
            // iva que se quiere almacenar no lo agrega pero no se updatea la columna correspondiente, por eso seteo primero todos
            // los ivas que tengo en esas columnas
            db.ExecuteNonQuery(@"
update IncomingDeliveryNote
set 
	Tax1VatRate = case Tax1Gross when 0 then 0 else round(Tax1Tax/Tax1Gross, 2) end,
	Tax2VatRate = case Tax2Gross when 0 then 0 else round(Tax2Tax/Tax2Gross, 2) end,
	Tax3VatRate = case Tax3Gross when 0 then 0 else round(Tax3Tax/Tax3Gross, 2) end,
	Tax4VatRate = case Tax4Gross when 0 then 0 else round(Tax4Tax/Tax4Gross, 2) end,
	Tax5VatRate = case Tax5Gross when 0 then 0 else round(Tax5Tax/Tax5Gross, 2) end,
	Tax6VatRate = case Tax6Gross when 0 then 0 else round(Tax6Tax/Tax6Gross, 2) end,
	Tax7VatRate = case Tax7Gross when 0 then 0 else round(Tax7Tax/Tax7Gross, 2) end,
	Tax8VatRate = case Tax8Gross when 0 then 0 else round(Tax8Tax/Tax8Gross, 2) end,
	Tax9VatRate = case Tax9Gross when 0 then 0 else round(Tax9Tax/Tax9Gross, 2) end,
	Tax10VatRate = case Tax10Gross when 0 then 0 else round(Tax10Tax/Tax10Gross, 2) end
");
        }
	}
}
