/*
 * Migrates the schema and data: it adds product data sheets, purchase invoices, card transactions,
 * production documents and several configuration columns, and removes invoices whose Profile is 1.
 * HasBeenApplied reports the migration as done once ProductDataSheet exists, and that is the first
 * table Up creates. Up then runs its steps in a fixed sequence against the same IDBContext. Most
 * steps either add a column and seed existing rows with an UPDATE, or create a table and then its
 * foreign keys, so every referenced table must already exist. The last step rounds stored cost
 * prices to two decimals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
	public class Migration_460_0_0 : Migration
	{
		protected override bool HasBeenApplied(IDBContext db)
		{
			return db.ExistsTable("ProductDataSheet");
		}

		protected override void Up(IDBContext db)
		{
			AddProductDataSheet(db);
			RemoveMigratedInvoices(db);
			AddIsValirForSaleAndPurchaseToPaymentMethod(db);
			AddUseCardProcessorToPaymentMethod(db);
			AddCardTransaction(db);
			AddUseCardProcessorToPos(db);
			AddPurchaseInvoices(db);
			AddStringToIntsFunction(db);
			AddStyleToPaymentMethod(db);
			AddPosGroupsToPaymentMethod(db);
			AddDocumentSignatureToBalanceReport(db);
			AddShrinkPercentageToProduct(db);
			AddSelecSaleLocationActionsToDisplayProfile(db);
			AddProductionDocument(db);
			AddSearchModeToPos(db);
			AddUseCashControlBlindOpeningToPos(db);
			AddPredefinedNoteStyle(db);
			FixCostPriceDecimalPlaces(db);
		}

		private void FixCostPriceDecimalPlaces(IDBContext db)
		{
			// Rounds every product's cost price to two decimals, so 1.234 becomes 1.23.
			db.ExecuteNonQuery("update Product set CostPrice = round(CostPrice, 2)");
			// Both assignments in one UPDATE read the pre-update UnitCostPrice, so the total
			// rounds the unit price again itself. With UnitCostPrice 1.234 and Quantity 3 the
			// total becomes round(1.23 * 3, 2) = 3.69, which matches the new unit price, rather
			// than 3.70 from 1.234 * 3.
			db.ExecuteNonQuery("update TicketLine set UnitCostPrice = round(UnitCostPrice, 2), TotalCostPrice = round(round(UnitCostPrice,2) * Quantity, 2)");
		}

		private void AddUseCashControlBlindOpeningToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "UseCashControlBlindOpening", "bit");
			// Only POS rows with Type 0 get an explicit 0; rows of any other type keep NULL in
			// this nullable column.
			db.ExecuteNonQuery("update Pos set UseCashControlBlindOpening = 0 where [Type] = 0");
		}

		private void AddPredefinedNoteStyle(IDBContext db)
		{
			// Each style column is NOT NULL, so a value is passed for existing rows; StyleText is
			// then overwritten with each note's own Text.
			db.AddNotNullColumn("PredefinedNote", "StyleText", "nvarchar(100)", string.Empty);
			db.AddNotNullColumn("PredefinedNote", "StyleBackColor", "nvarchar(10)", "0xFFFFFFFF");
			db.AddNotNullColumn("PredefinedNote", "StyleImageId", "uniqueidentifier", Guid.Empty);
			db.ExecuteNonQuery("update PredefinedNote set StyleText = [Text]");
		}

		private void AddSearchModeToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "SearchMode", "int");
			// SearchMode is set to 1 only for Type 0 POS rows; the others stay NULL.
			db.ExecuteNonQuery("update Pos set SearchMode = 1 where [Type] = 0");
		}

		private void AddSelecSaleLocationActionsToDisplayProfile(IDBContext db)
		{
			// The key (DisplayProfileId, Position) lets a profile hold at most one action per
			// position.
			db.ExecuteNonQuery(@"
CREATE TABLE [DisplayProfileSelectLocationAction](
	[DisplayProfileId] [int] NOT NULL,
	[ActionButtonId] [nvarchar](38) NOT NULL,
	[Position] [int] NOT NULL,
PRIMARY KEY ([DisplayProfileId], [Position])
)");
			db.AddForeignKey("FK_DisplayProfileSelectLocationAction_DisplayProfileId_DisplayProfile", "DisplayProfileSelectLocationAction", "DisplayProfileId", "DisplayProfile");

			// All profile ids are gathered before any insert runs, so no command is issued from
			// inside the reader callback.
			var profileIds = new List<int>();
			db.ExecuteReader("select Id from DisplayProfile", reader => {
				profileIds.Add(reader.GetInt32(0));
			});
			foreach (var profileId in profileIds)
			{
				// Seeds positions 0 to 29 for every profile, so two profiles yield 60 rows; with
				// no profiles the table stays empty.
				for (var i = 0; i < 30; i++)
				{
					InsertNullButton(db, profileId, i);
				}
			}
		}

		private void InsertNullButton(IDBContext db, int displayProfileId, int position)
		{
			// The fixed braced identifier is 38 characters long, which matches the nvarchar(38)
			// width of ActionButtonId.
			db.ExecuteNonQuery(@"
					insert into DisplayProfileSelectLocationAction(DisplayProfileId, ActionButtonId, Position)
					values({0}, '{1}', {2})
				".F(displayProfileId, "{ACA17932-E0EF-4313-A193-A186B8381BB3}", position));
		}

		private void AddShrinkPercentageToProduct(IDBContext db)
		{
			db.AddNotNullColumn("ProductRecipe", "TotalQuantityInSaleUnits", "decimal(12,3)", 0);
			db.AddNotNullColumn("ProductRecipe", "ShrinkPercentage", "decimal(12,3)", 0);
			// Existing recipes start with ShrinkPercentage 0 and a total equal to their plain
			// quantity, so QuantityInSaleUnits 2.500 gives TotalQuantityInSaleUnits 2.500.
			db.ExecuteNonQuery("update ProductRecipe set TotalQuantityInSaleUnits = QuantityInSaleUnits");
		}

		private void AddProductionDocument(IDBContext db)
		{
			// Production is a header tied to one warehouse. ProductionLine rows point to it
			// through a nullable ProductionId and store ProductName text alongside ProductId and a
			// production unit.
			db.ExecuteNonQuery(@"
create table Production (
	Id int IDENTITY(1,1) not null,
	Date datetime not null,
	Notes nvarchar(120) null,
	DocumentNumber nvarchar(120) not null,
	WarehouseId int not null,
	primary key (Id)
)");
			// Warehouse must already exist for this key, and UnitOfMeasurement must exist for the
			// line key below.
			db.AddForeignKey("FK_Production_WarehouseId_Warehouse", "Production", "WarehouseId", "Warehouse");

			db.ExecuteNonQuery(@"
create table ProductionLine (
	Id int IDENTITY(1,1) not null,
	ProductId int not null,
	ProductName nvarchar(120) not null,
	QuantityInProductionUnit decimal(12,3) not null,
	ProductionId int null,
	ProductionLineIndex int null,
	ProductionUnitId int not null
	primary key (Id)
)");
			db.AddForeignKey("FK_ProductionLine_ProductionId_Production", "ProductionLine", "ProductionId", "Production");
			db.AddForeignKey("FK_ProductionLine_ProductionUnitId_UnitOfMeasurement", "ProductionLine", "ProductionUnitId", "UnitOfMeasurement");
		}

		private void AddDocumentSignatureToBalanceReport(IDBContext db)
		{
			db.AddNullColumn("Pos", "IncludeVerificationCode", "bit");
			// Every POS row gets 0 here whatever its Type, unlike the Type-filtered flags
			// elsewhere in this migration.
			db.ExecuteNonQuery("update Pos set IncludeVerificationCode = 0");
			db.AddNotNullColumn("PosCloseOut", "VerificationCode", "nvarchar(50)", string.Empty);
			// Each close-out's Id is copied into VerificationCode so existing rows hold distinct
			// codes. Without this they would all share one initial value, and the unique
			// constraint on the next line could not be created.
			db.ExecuteNonQuery("update PosCloseOut set VerificationCode = Id");
			db.ExecuteNonQuery("alter table PosCloseOut add constraint UQ_VERIFICATION_CODE unique(VerificationCode)");
		}

		private void AddStyleToPaymentMethod(IDBContext db)
		{
			db.AddNotNullColumn("PaymentMethod", "StyleText", "nvarchar(100)", "");
			db.AddNotNullColumn("PaymentMethod", "StyleBackColor", "nvarchar(10)", "0xFFFFFFFF");
			db.AddNotNullColumn("PaymentMethod", "StyleImageId", "uniqueidentifier", Guid.Empty);
			// StyleText starts as a copy of each method's Name.
			db.ExecuteNonQuery("update PaymentMethod set StyleText=[Name]");
		}

		private void AddPosGroupsToPaymentMethod(IDBContext db)
		{
			// ValidForAllPosGroups is set true for existing methods. The join table below pairs
			// methods with POS groups, and its composite key rejects a duplicate pair.
			db.AddNotNullColumn("PaymentMethod", "ValidForAllPosGroups", "bit", true);
			db.ExecuteNonQuery(@"
create table PaymentMethodPosGroups (
       PaymentMethodId INT not null,
       PosGroupId INT not null,
       primary key (PaymentMethodId, PosGroupId)
    )");
			db.AddForeignKey("FK_PaymentMethodPosGroups_PosGroupId_PosGroup", "PaymentMethodPosGroups", "PosGroupId", "PosGroup");
			db.AddForeignKey("FK_PaymentMethodPosGroups_PaymentMethodId_PaymentMethod", "PaymentMethodPosGroups", "PaymentMethodId", "PaymentMethod");
		}

		private void AddPurchaseInvoices(IDBContext db)
		{
			// Holds a copy of the supplier's name, Cif and address, the invoice totals and ten
			// fixed tax slots. Each slot has net, gross, tax, VAT rate, surcharge and surcharge
			// rate; amounts use three decimals and rates four.
			db.ExecuteNonQuery(@"
CREATE TABLE PurchaseInvoice (
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[Date] [datetime] NOT NULL,
	[SupplierId] [int] NOT NULL,
	[SupplierFiscalName] [nvarchar](100) NOT NULL,
	[SupplierCif] [nvarchar](100) NOT NULL,
	[ApplySurcharge] [bit] NOT NULL,
	[SupplierStreet] [nvarchar](100) NULL,
	[SupplierCity] [nvarchar](100) NULL,
	[SupplierRegion] [nvarchar](100) NULL,
	[SupplierZipCode] [nvarchar](100) NULL,
	[DocumentNumber] [nvarchar](100) NOT NULL,
	[PaidAmount] [decimal](12, 3) NOT NULL,
	[PendingAmount] [decimal](12, 3) NOT NULL,
	[Net] [decimal](12, 3) NOT NULL,
	[Gross] [decimal](12, 3) NOT NULL,
	[Tax] [decimal](12, 3) NOT NULL,
	[Surcharge] [decimal](12, 3) NOT NULL,
	[Tax1Net] [decimal](12, 3) NOT NULL,
	[Tax1Gross] [decimal](12, 3) NOT NULL,
	[Tax1Tax] [decimal](12, 3) NOT NULL,
	[Tax1VatRate] [decimal](12, 4) NOT NULL,
	[Tax1Surcharge] [decimal](12, 3) NOT NULL,
	[Tax1SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax2Net] [decimal](12, 3) NOT NULL,
	[Tax2Gross] [decimal](12, 3) NOT NULL,
	[Tax2Tax] [decimal](12, 3) NOT NULL,
	[Tax2VatRate] [decimal](12, 4) NOT NULL,
	[Tax2Surcharge] [decimal](12, 3) NOT NULL,
	[Tax2SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax3Net] [decimal](12, 3) NOT NULL,
	[Tax3Gross] [decimal](12, 3) NOT NULL,
	[Tax3Tax] [decimal](12, 3) NOT NULL,
	[Tax3VatRate] [decimal](12, 4) NOT NULL,
	[Tax3Surcharge] [decimal](12, 3) NOT NULL,
	[Tax3SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax4Net] [decimal](12, 3) NOT NULL,
	[Tax4Gross] [decimal](12, 3) NOT NULL,
	[Tax4Tax] [decimal](12, 3) NOT NULL,
	[Tax4VatRate] [decimal](12, 4) NOT NULL,
	[Tax4Surcharge] [decimal](12, 3) NOT NULL,
	[Tax4SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax5Net] [decimal](12, 3) NOT NULL,
	[Tax5Gross] [decimal](12, 3) NOT NULL,
	[Tax5Tax] [decimal](12, 3) NOT NULL,
	[Tax5VatRate] [decimal](12, 4) NOT NULL,
	[Tax5Surcharge] [decimal](12, 3) NOT NULL,
	[Tax5SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax6Net] [decimal](12, 3) NOT NULL,
	[Tax6Gross] [decimal](12, 3) NOT NULL,
	[Tax6Tax] [decimal](12, 3) NOT NULL,
	[Tax6VatRate] [decimal](12, 4) NOT NULL,
	[Tax6Surcharge] [decimal](12, 3) NOT NULL,
	[Tax6SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax7Net] [decimal](12, 3) NOT NULL,
	[Tax7Gross] [decimal](12, 3) NOT NULL,
	[Tax7Tax] [decimal](12, 3) NOT NULL,
	[Tax7VatRate] [decimal](12, 4) NOT NULL,
	[Tax7Surcharge] [decimal](12, 3) NOT NULL,
	[Tax7SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax8Net] [decimal](12, 3) NOT NULL,
	[Tax8Gross] [decimal](12, 3) NOT NULL,
	[Tax8Tax] [decimal](12, 3) NOT NULL,
	[Tax8VatRate] [decimal](12, 4) NOT NULL,
	[Tax8Surcharge] [decimal](12, 3) NOT NULL,
	[Tax8SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax9Net] [decimal](12, 3) NOT NULL,
	[Tax9Gross] [decimal](12, 3) NOT NULL,
	[Tax9Tax] [decimal](12, 3) NOT NULL,
	[Tax9VatRate] [decimal](12, 4) NOT NULL,
	[Tax9Surcharge] [decimal](12, 3) NOT NULL,
	[Tax9SurchargeRate] [decimal](12, 4) NOT NULL,
	[Tax10Net] [decimal](12, 3) NOT NULL,
	[Tax10Gross] [decimal](12, 3) NOT NULL,
	[Tax10Tax] [decimal](12, 3) NOT NULL,
	[Tax10VatRate] [decimal](12, 4) NOT NULL,
	[Tax10Surcharge] [decimal](12, 3) NOT NULL,
	[Tax10SurchargeRate] [decimal](12, 4) NOT NULL,
PRIMARY KEY (ID)
)");
			// A delivery note links to at most one purchase invoice through this nullable column,
			// and existing notes stay unlinked.
			db.AddNullColumn("IncomingDeliveryNote", "PurchaseInvoiceId", "int");
			db.AddForeignKey("FK_IncomingDeliveryNote_PurchaseInvoiceId_PurchaseInvoice", "IncomingDeliveryNote", "PurchaseInvoiceId", "PurchaseInvoice");

			// Payments reference their invoice through a nullable PurchaseInvoiceId; MethodId gets
			// no foreign key here.
			db.ExecuteNonQuery(@"
CREATE TABLE [PurchaseInvoicePayment] (
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[MethodId] [int] NOT NULL,
	[Date] [datetime] NOT NULL,
	[Amount] [decimal](12, 3) NOT NULL,
	[PurchaseInvoiceId] [int] NULL,
PRIMARY KEY (Id)
)
");
			db.AddForeignKey("FK_PurchaseInvoicePayment_PurchaseInvoiceId_PurchaseInvoice", "PurchaseInvoicePayment", "PurchaseInvoiceId",
				"PurchaseInvoice");
		}

		private void AddIsValirForSaleAndPurchaseToPaymentMethod(IDBContext db)
		{
			// Existing payment methods are marked valid for both sale and purchase.
			db.AddNotNullColumn("PaymentMethod", "IsValidForSale", "bit", true);
			db.AddNotNullColumn("PaymentMethod", "IsValidForPurchase", "bit", true);
		}

		private void AddUseCardProcessorToPos(IDBContext db)
		{
			db.AddNullColumn("Pos", "UseCardProcessor", "bit");
			// As with the other POS flags, only Type 0 rows get 0 and the rest stay NULL.
			db.ExecuteNonQuery("update Pos set UseCardProcessor = 0 where [Type] = 0");
		}

		private void AddCardTransaction(IDBContext db)
		{
			// TransactionId is unique and at most 20 characters. DocumentPayment then gets a
			// nullable link, so existing payments have no card transaction.
			db.ExecuteNonQuery(@"
create table [CardTransaction](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[TransactionId] [nvarchar](20) NOT NULL,
	[XmlDetails] [text] NULL,
PRIMARY KEY ([Id]),
UNIQUE([transactionId])
)");
			db.AddNullColumn("DocumentPayment", "CardTransactionId", "int");
			db.AddForeignKey("FK_DocumentPayment_CardTransactionId_CardTransaction", "DocumentPayment", "CardTransactionId", "CardTransaction");
		}
		private void AddUseCardProcessorToPaymentMethod(IDBContext db)
		{
			db.AddNotNullColumn("PaymentMethod", "UseCardProcessor", "bit", false);
		}
		private void AddStringToIntsFunction(IDBContext db)
		{
			// Creates a table-valued function that splits a comma-separated list into bigint rows.
			// The input is trimmed, given a trailing comma and cut at each comma, and blank pieces
			// are skipped. So ' 1, 2,,3 ' yields 1, 2 and 3, a blank or comma-only input yields no
			// rows, and a non-numeric piece makes the cast fail.
			db.ExecuteNonQuery(@"
-- Sacado de http://sql-articles.com/scripts/function-to-split-comma-separated-string-to-integer/
create function [dbo].[stringToInts](@input nvarchar(4000))
returns @retbigint table( [value] [bigint] not null ) as
begin
	declare @bigint nvarchar(100);
	declare @pos [int];
	set @input = ltrim(rtrim(@input)) + ','; -- trimming the blank spaces
	set @pos = charindex(',', @input, 1); -- obtaining the starting position of comma in the given string
	if replace(@input, ',', '') <> '' -- check if the string exist for us to split
	begin
		while @pos > 0
		begin
			set @bigint = ltrim(rtrim(left(@input, @pos - 1))); -- get the 1st int value to be inserted
			if @bigint <> ''
			begin
				insert into @retbigint
					( value )
				values( cast(@bigint as [bigint]));
			end;
			set @input = right(@input, len(@input) - @pos); -- resetting the input string by removing the inserted ones
			set @pos = charindex(',', @input, 1); -- obtaining the starting position of comma in the resetted new string
		end;
	end;
	return;
 end;");
		}

		private void RemoveMigratedInvoices(IDBContext db)
		{
			// Borramos la constraint del numero de factura ya que pueden haber facturas con el mismo numero
			// uno incompleto y otro completo.
			var constraint = db.GetUniqueKeys("Invoice").SingleOrDefault();
			if(constraint != null)
			{
				db.DropConstraint("Invoice", constraint);
			}
			// Deletes tickets referenced only by Profile 1 invoices; a ticket that is also on a
			// Profile 0 invoice is kept. Addins, lines and payments go before each ticket, then
			// Profile 1 invoice items, payments and invoices, children before parents so foreign
			// keys do not block the deletes.
			db.ExecuteNonQuery(@"
declare @TicketsToDelete as table(id int)

insert into @TicketsToDelete
select t.Id 
from Ticket t
where 
	exists (select 1 from Invoice i inner join InvoiceItem ii on i.Id = ii.InvoiceId and ii.TicketId = t.Id and i.Profile = 1) 
	and not exists (select 1 from Invoice i inner join InvoiceItem ii on i.Id = ii.InvoiceId and ii.TicketId = t.Id and i.Profile = 0) 


delete from TicketLineAddin where TicketLineId in (select Id from TicketLine where TicketId in (select Id from @TicketsToDelete))
delete from TicketLine where TicketId in (select Id from @TicketsToDelete)
delete from DocumentPayment where TicketId in (select Id from @TicketsToDelete)
delete from Ticket where Id in (select Id from @TicketsToDelete)
delete from InvoiceItem where InvoiceId in (select Id from Invoice where Profile = 1)
delete from DocumentPayment where InvoiceId  in (select Id from Invoice where Profile = 1)
delete from Invoice where Profile = 1
");
			// Profile is dropped once only invoices that had Profile 0 remain.
			db.RemoveColumn("Invoice", "Profile");

			// The unique key is re-created on (Serie, Number), and this fails if any two remaining
			// invoices share both values.
			db.ExecuteNonQuery("alter table Invoice add constraint UQ_INVOICE_SERIAL_NUMBER UNIQUE (Serie, Number)");
		}

		private void AddProductDataSheet(IDBContext db)
		{
			db.ExecuteNonQuery(@"
CREATE TABLE [ProductDataSheet](
	[Id] [int] IDENTITY(1,1) NOT NULL,
	[DeletionDate] [datetime] NULL,
	[Text] [text] NOT NULL,
	[ImageId] [uniqueidentifier] NOT NULL,
	[ProductId] [int] NOT NULL,
PRIMARY KEY CLUSTERED([Id] ASC))");
			db.AddForeignKey("FK_ProductDataSheet_ProductId_Product", "ProductDataSheet", "ProductId", "Product");

			// Creates one data sheet per existing product, deleted ones included, and copies each
			// product's DeletionDate. Text is blank and ImageId is the all-zero identifier.
			db.ExecuteNonQuery(@"
insert into ProductDataSheet(DeletionDate, [Text], ImageId, ProductId)
select DeletionDate, '',  '00000000-0000-0000-0000-000000000000', Id from Product");
		}
	}
}
