/*
 * Adds the Verifactu schema: signing settings, per-invoice Verifactu data, and the keys that link
 * workplaces and invoices to them. It also adds VAT types, a per-ticket offer limit, a discount
 * target selection, a take-out price list and category schedules. Up runs these steps in a fixed
 * order, and AddVerifactu orders its sub-steps so that each foreign key follows the table it
 * references. HasBeenApplied checks only for the VerifactuData table.
 */
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations;

public class Migration_820_0_0 : Migration
{
	protected override bool HasBeenApplied(IDBContext db)
	{
		// VerifactuData is created second inside AddVerifactu, so a failure after it is created
		// still marks the whole step as applied.
		return db.ExistsTable("VerifactuData");
	}

	protected override void Up(IDBContext db)
	{
		AddVerifactu(db);
		AddMaxApplicationsPerTicketToOffer(db);
		AddTargetSelectionToDiscountStrategy(db);
		AddPriceListToTakeOutSettings(db);
		AddCategorySchedules(db);
	}

	private void AddCategorySchedules(IDBContext db)
	{
		// The primary key (CategoryId, ScheduleIndex) lets a category hold several schedules, each
		// with its own index and no two sharing one. Each row combines a date range, a daily time
		// range and seven day flags.
		db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[CategorySchedules](
	[CategoryId] [int] NOT NULL,
	[FromDate] [datetime] NOT NULL,
	[ToDate] [datetime] NOT NULL,
	[StartTime] [datetime] NOT NULL,
	[EndTime] [datetime] NOT NULL,
	[Monday] [bit] NOT NULL,
	[Tuesday] [bit] NOT NULL,
	[Wednesday] [bit] NOT NULL,
	[Thursday] [bit] NOT NULL,
	[Friday] [bit] NOT NULL,
	[Saturday] [bit] NOT NULL,
	[Sunday] [bit] NOT NULL,
	[ScheduleIndex] [int] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[CategoryId] ASC,
	[ScheduleIndex] ASC
))");
		db.AddForeignKey("FK_CategorySchedules_CategoryId_Category", "CategorySchedules", "CategoryId", "Category");
	}

	private void AddPriceListToTakeOutSettings(IDBContext db)
	{
		// Nullable, so existing order settings keep no price list; the key then restricts any
		// value that is set to an existing PriceList row.
		db.AddNullColumn("SmartMenuOrderSettings", "PriceListId", "int");
		db.AddForeignKey("FK_SmartMenuOrderSettings_PriceListId_PriceList", "SmartMenuOrderSettings", "PriceListId", "PriceList");
	}

	private void AddVerifactu(IDBContext db)
	{
		// Order matters: SifSettings must exist before the VerifactuData and Workplace keys that
		// point to it, and VerifactuData must exist before its index and the Invoice key.
		AddSifSettings(db);
		AddVerifactuData(db);
		AddVerifactuDataIndex(db);
		AddSifSettingsIdToWorkplace(db);
		AddVerifactuToWorkplace(db);
		AddVerifactuDataIdToInvoice(db);
		AddVatTypeToVat(db);
	}

	private void AddVatTypeToVat(IDBContext db)
	{
		// Existing VAT rows are given VatType 0.
		db.AddNotNullColumn("Vat", "VatType", "int", 0);
	}

	private void AddVerifactuToWorkplace(IDBContext db)
	{
		// A nullable bit with no default, so existing workplaces hold null here, which is distinct
		// from false.
		db.AddNullColumn("Workplace", "EnableVerifactu", "bit");
	}

	private void AddVerifactuDataIndex(IDBContext db)
	{
		// One index over WorkplaceId then SifSettingsId serves queries that filter on WorkplaceId
		// alone or on both columns.
		db.CreateIndex("IDX_VERIFACTU_DATA_WORKPLACE_ID_SIF_SETTINGS_ID", "VerifactuData", ["WorkplaceId", "SifSettingsId"]);
	}

	private void AddSifSettings(IDBContext db)
	{
		// The identity Id is the key, and UQ_Cif_FiscalName rejects two settings rows with the
		// same Cif and FiscalName. Every column is NOT NULL, so an insert must supply all values,
		// the certificate bytes included.
		db.ExecuteNonQuery(@"
CREATE TABLE [dbo].[SifSettings](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Cif] [nvarchar](16) NOT NULL,
	[FiscalName] [nvarchar](120) NOT NULL,
	[CertFileName] [nvarchar](255) NOT NULL,
	[CertPassword] [nvarchar](120) NOT NULL,
	[CertFileContent] [varbinary](max) NOT NULL,	
	[VerifactuScheduleActivation] [datetime] NOT NULL,
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
),
CONSTRAINT [UQ_Cif_FiscalName] UNIQUE NONCLUSTERED 
(
	[Cif] ASC,
	[FiscalName] ASC
)
)");
	}

	private void AddVerifactuData(IDBContext db)
	{
		// SifSettingsId is required while WorkplaceId is optional, so every row names its signing
		// settings but need not name a workplace.
		db.ExecuteNonQuery(@"
CREATE TABLE [VerifactuData](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[XmlDetails] [nvarchar](max) NULL,
	[Status] [int] NOT NULL,
	[Hash] [nvarchar](64) NOT NULL,
	[LastStatusChange] [datetime] NULL,
	[StatusDetails] [nvarchar](2048) NOT NULL,
	[Csv] [nvarchar](24) NOT NULL,
	[WorkplaceId] [int] NULL,
	[SifSettingsId] [int] NOT NULL,
	[QRUrl] [nvarchar](128) NOT NULL
PRIMARY KEY CLUSTERED 
(
	[Id] ASC
))");
		db.AddForeignKey("FK_VerifactuData_SifSettingsId_SifSettings", "VerifactuData", "SifSettingsId", "SifSettings");
		db.AddForeignKey("FK_VerifactuData_WorkplaceId_Workplace", "VerifactuData", "WorkplaceId", "Workplace");
	}

	private void AddSifSettingsIdToWorkplace(IDBContext db)
	{
		// Nullable, so existing workplaces need no signing settings until one is assigned.
		db.AddNullColumn("Workplace", "SifSettingsId", "int");
		db.AddForeignKey("FK_Workplace_SifSettingsId_SifSettings", "Workplace", "SifSettingsId", "SifSettings");
	}

	private void AddVerifactuDataIdToInvoice(IDBContext db)
	{
		// Nullable, so existing invoices have no Verifactu data.
		db.AddNullColumn("Invoice", "VerifactuDataId", "int");
		db.AddForeignKey("FK_Invoice_VerifactuDataId_VerifactuData", "Invoice", "VerifactuDataId", "VerifactuData");
	}

	private void AddTargetSelectionToDiscountStrategy(IDBContext db)
	{
		// Existing strategies get the Aggregate target selection.
		db.AddNotNullColumn("DiscountStrategy", "TargetSelection", "int", OfferCandidates.MostExpensive);
	}

	private void AddMaxApplicationsPerTicketToOffer(IDBContext db)
	{
		// Nullable with no default, so existing offers get null here.
		db.AddNullColumn("Offer", "MaxApplicationsPerTicket", "int");
	}
}
