/*
 * Schema migration that adds draft tables for inventories, purchase orders, incoming delivery
 * notes and stock changes. It also adds new columns on tickets, settings, POS, print templates,
 * discounts and appointments, moving existing data where a setting changes shape. Up runs fourteen
 * steps in a fixed order, each a private method that works only through the IDBContext. Within a
 * step, columns are added before the statements that fill them, and an old column is removed only
 * after its values have been read. Each draft feature is a header table plus a line table, linked
 * by a foreign key added once both tables exist.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_90_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Only the InventoryDraft table is checked, and AddInventoryDraft creates it as the
            // second step of Up.
            return db.ExistsTable("InventoryDraft");
        }

        protected override void Up(IDBContext db)
        {
            AddShowVatCodeToPrintTemplate(db);
            AddInventoryDraft(db);
            AddPurchaseOrderDraft(db);
            AddIncomingDeliveryNoteDraft(db);
            AddStockChangeDraft(db);
            AddApplyByToDiscountStrategy(db);
            AddLocationToAppointments(db);
            AddNamedCashDiscounts(db);
            AddIncludeProductReturnsReportOption(db);
            AddWarnOnTicketOpenedByOtherUser(db);
            AddDeliveryNoteToSmartphone(db);
            AddIncludeUserPaymentsToPosBalanceReportOptions(db);
            AddTipSettings(db);
            AddUsePriceListToTicket(db);
        }

        void AddUsePriceListToTicket(IDBContext db)
        {
            // Existing tickets get UsePriceList.FromSaleCenter, and the next statement sets 1
            // where UseCurrentSaleCenterPriceList was 0. The old column is dropped last because
            // that update reads it.
            db.AddNotNullColumn("Ticket", "UsePriceList", "INT", UsePriceList.FromSaleCenter);
            db.ExecuteNonQuery(@"update Ticket set UsePriceList = 1 where UseCurrentSaleCenterPriceList = 0");
            db.RemoveColumn("Ticket", "UseCurrentSaleCenterPriceList");
        }

        void AddIncludeUserPaymentsToPosBalanceReportOptions(IDBContext db)
        {
            // Existing POS rows get false.
            db.AddNotNullColumn("Pos", "IncludeUserPayments", "bit", false);
        }

        void AddTipSettings(IDBContext db)
        {
            // Ticket and Settings get the same tip fields; TipVatId is nullable, with a foreign
            // key to Vat.
            db.AddNotNullColumn("Ticket", "TipRate", "Decimal(12,6)", 0m);
            db.AddNotNullColumn("Ticket", "TipApplyTo", "INT", TicketType.VatIncluded);
            db.AddNullColumn("Ticket", "TipVatId", "INT");
            db.AddForeignKey("FK_Ticket_TipVatId_Vat", "Ticket", "TipVatId", "Vat");

            db.AddNotNullColumn("Settings", "TipRate", "Decimal(12,6)", 0m);
            db.AddNotNullColumn("Settings", "TipApplyTo", "INT", TicketType.VatIncluded);
            db.AddNullColumn("Settings", "TipVatId", "INT");
            db.AddForeignKey("FK_Settings_TipVatId_Vat", "Settings", "TipVatId", "Vat");

            // Settings take their rate and apply-to value from a print template with
            // ShowSuggestedTip = 1. When no such template exists, TipRate becomes 0 and TipApplyTo
            // becomes 1.
            db.ExecuteNonQuery(@"
				update Settings set
					TipRate = coalesce((select top 1 TipRate from PrintTemplate where ShowSuggestedTip = 1), 0),
				TipApplyTo = coalesce((select top 1 TipType from PrintTemplate where ShowSuggestedTip = 1), 1)
			");
        }

        void AddDeliveryNoteToSmartphone(IDBContext db)
        {
            // For POS rows of Type 1, each delivery-note print setting is copied from its
            // basic-invoice counterpart, and the three INT columns are then made NOT NULL. Rows of
            // other types keep their current values.
            db.ExecuteNonQuery(@"update Pos set 
				DeliveryNoteWhenPrint = BasicInvoiceWhenPrint, 
				DeliveryNoteDefaultWhenPrint = BasicInvoiceDefaultWhenPrint, 
				DeliveryNoteSettingsPrinterName = BasicInvoicePrinterName,
				NoteSettingsNumberOfCopies = BasicInvoiceNumberOfCopies, 
				DeliveryNotePrintTemplateId = BasicInvoicePrintTemplateId 
				where Type = 1");
            db.AlterColumnType("Pos", "DeliveryNoteWhenPrint", "INT NOT NULL");
            db.AlterColumnType("Pos", "DeliveryNoteDefaultWhenPrint", "INT NOT NULL");
            db.AlterColumnType("Pos", "NoteSettingsNumberOfCopies", "INT NOT NULL");
        }

        void AddWarnOnTicketOpenedByOtherUser(IDBContext db)
        {
            // The column is renamed rather than recreated, so its existing values carry over.
            db.RenameColumn("Pos", "WarnOnLocationInUseByOtherUser", "WarnOnTicketCreatedByOtherUser");
            db.AddNotNullColumn("Pos", "WarnOnTicketInUseByOtherUser", "BIT", false);
            db.AddNullColumn("Ticket", "CurrentUserId", "INT");
            db.AddForeignKey("FK_Ticket_CurrentUserId_User", "Ticket", "CurrentUserId", "User");

            // Inserts one ProfilePermission row per custom user profile, holding the profile Id
            // and 356. The insert has no column list, so it depends on the table's column order.
            db.ExecuteNonQuery(@"
insert into ProfilePermission
select Id, 356 -- Ticket_OpenInUseByOtherUser
from UserProfile
where Type='Custom'");
        }

        void AddIncludeProductReturnsReportOption(IDBContext db)
        {
            db.AddNotNullColumn("Pos", "IncludeProductReturns", "BIT", false);
        }

        void AddNamedCashDiscounts(IDBContext db)
        {
            // Existing Rate values carry over as RateOrCash, and every named discount gets Mode 0.
            db.RenameColumn("NamedDiscount", "Rate", "RateOrCash");
            db.AddNotNullColumn("NamedDiscount", "Mode", "int", 0);
            db.AddNullColumn("Ticket", "DiscountMode", "int");
            db.AddNullColumn("TicketLine", "DiscountMode", "int");
            // Discount id 0 is turned into null on tickets and lines first. The later DiscountId >
            // 0 updates then give DiscountMode 0 only to rows that have a discount, and the others
            // keep a null mode.
            db.ExecuteNonQuery("update Ticket set DiscountId = null, DiscountCode = null where DiscountId = 0");
            db.ExecuteNonQuery("update TicketLine set DiscountId = null, DiscountCode = null where DiscountId = 0");
            db.ExecuteNonQuery("update Ticket set DiscountMode = 0 where DiscountId > 0");
            db.ExecuteNonQuery("update TicketLine set DiscountMode = 0 where DiscountId > 0");
        }

        void AddLocationToAppointments(IDBContext db)
        {
            // All four appointment columns are nullable, so existing appointments need no values.
            db.AddNullColumn("Appointment", "SaleCenterId", "INT");
            db.AddNullColumn("Appointment", "SaleCenterName", "NVARCHAR(120)");
            db.AddNullColumn("Appointment", "SaleLocationName", "NVARCHAR(120)");
            db.AddNullColumn("Appointment", "AskForTableCompanions", "BIT");
        }

        void AddApplyByToDiscountStrategy(IDBContext db)
        {
            // Existing strategies get DiscountStrategyApplyBy.Groups.
            db.AddNotNullColumn("DiscountStrategy", "ApplyBy", "INT", DiscountStrategyApplyBy.Groups);
        }

        void AddStockChangeDraft(IDBContext db)
        {
            // FromWarehouseId is nullable while ToWarehouseId is not.
            db.ExecuteNonQuery(@"
				create table StockChangeDraft (
					Id INT IDENTITY NOT NULL,
					Date DATETIME not null,
					Reason NVARCHAR(120) not null,
					LastModification DATETIME not null,
					Tyqpe INT not null,
					FromWarehouseId INT null,
					ToWarehouseId INT not null,
					UserId INT not null,
					PosId INT not null,
					primary key (Id)
				)");

            // Lines point to their header through a nullable StockChangeDraftId and keep their
            // position in StockChangeDraftLineIndex.
            db.ExecuteNonQuery(@"
				create table StockChangeDraftLine (
					Id INT IDENTITY NOT NULL,
					Barcode NVARCHAR(50) not null,
					ProductId INT not null,
					ProductName NVARCHAR(120) not null,
					QuantityInSaleUnit DECIMAL(12, 3) not null,
					StockChangeDraftId INT null,
					StockChangeDraftLineIndex INT null,
					primary key (Id)
				)");

            // Foreign keys come after both tables exist, because the line key references the
            // header table.
            db.AddForeignKey("FK_StockChangeDraft_FromWarehouseId_Warehouse", "StockChangeDraft", "FromWarehouseId", "Warehouse");
            db.AddForeignKey("FK_StockChangeDraft_ToWarehouseId_Warehouse", "StockChangeDraft", "ToWarehouseId", "Warehouse");
            db.AddForeignKey("FK_StockChangeDraft_UserId_User", "StockChangeDraft", "UserId", "User");
            db.AddForeignKey("FK_StockChangeDraft_PosId_Pos", "StockChangeDraft", "PosId", "Pos");
            db.AddForeignKey("FK_StockChangeDraftLine_StockChangeDraftId_StockChangeDraft", "StockChangeDraftLine", "StockChangeDraftId", "StockChangeDraft");
        }

        void AddIncomingDeliveryNoteDraft(IDBContext db)
        {
            // The header keeps supplier details as text next to SupplierId, plus an optional
            // PurchaseOrderId.
            db.ExecuteNonQuery(@"
				create table IncomingNoteDraft (
				   Id INT IDENTITY NOT NULL,
				   Date DATETIME not null,
				   DocumentNumber NVARCHAR(100) not null,
				   LastModification DATETIME not null,
				   PurchaseOrderId INT null,
				   CashDiscount DECIMAL(12, 3) not null,
				   DiscountRate DECIMAL(12, 4) not null,
				   SupplierId INT not null,
				   SupplierFiscalName NVARCHAR(100) not null,
				   SupplierCif NVARCHAR(100) not null,
				   ApplySurcharge BIT not null,
				   SupplierStreet NVARCHAR(100) null,
				   SupplierCity NVARCHAR(100) null,
				   SupplierRegion NVARCHAR(100) null,
				   SupplierZipCode NVARCHAR(100) null,
				   WarehouseId INT not null,
				   UserId INT not null,
				   PosId INT not null,
				   primary key (Id))");
            // A line may point back to a purchase order line through PurchaseOrderLineId;
            // IncomingNoteDraftId and IncomingNoteDraftLineIndex tie it to its header and its
            // position there.
            db.ExecuteNonQuery(@"
				create table IncomingNoteDraftLine (
					Id INT IDENTITY NOT NULL,
					ProductId INT not null,
					ProductName NVARCHAR(120) not null,
					VatId INT not null,
					VatRate DECIMAL(12, 4) not null,
					SurchargeRate DECIMAL(12, 4) not null,
					PurchaseToSaleUnitFactor DECIMAL(12, 3) not null,
					OrderedQuantity DECIMAL(12, 3) not null,
					PricePerPurchaseUnit DECIMAL(12, 3) not null,
					Barcode NVARCHAR(50) not null,
					CashDiscount DECIMAL(12, 3) not null,
					DiscountRate DECIMAL(12, 4) not null,
					PurchaseOrderLineId INT null,
					IncomingNoteDraftId INT null,
					IncomingNoteDraftLineIndex INT null,
					primary key (Id))");

            db.AddForeignKey("FK_IncomingNoteDraft_WarehouseId_Warehouse", "IncomingNoteDraft", "WarehouseId", "Warehouse");
            db.AddForeignKey("FK_IncomingNoteDraft_UserId_User", "IncomingNoteDraft", "UserId", "User");
            db.AddForeignKey("FK_IncomingNoteDraft_PosId_Pos", "IncomingNoteDraft", "PosId", "Pos");
            db.AddForeignKey("FK_IncomingNoteDraftLine_IncomingNoteDraftId_IncomingNoteDraft", "IncomingNoteDraftLine", "IncomingNoteDraftId", "IncomingNoteDraft");
        }

        void AddPurchaseOrderDraft(IDBContext db)
        {
            // The header has the same shape as the incoming note draft, without the purchase order
            // link and with an optional DeliveryDate.
            db.ExecuteNonQuery(@"
    create table PurchaseOrderDraft (
       Id INT IDENTITY NOT NULL,
       DeliveryDate DATETIME null,
       Date DATETIME not null,
	   DocumentNumber nvarchar(100) not null,
	   LastModification DATETIME not null,	   
	   SupplierId INT NOT NULL,
	   SupplierFiscalName nvarchar(100) NOT NULL,
       SupplierCif nvarchar(100) NOT NULL,
       SupplierStreet nvarchar(100) NULL,
	   SupplierCity nvarchar(100) NULL,
       SupplierRegion nvarchar(100) NULL,
	   SupplierZipCode nvarchar(100) NULL,    
	   ApplySurcharge bit not null,
	   CashDiscount decimal(12,3) not null,
	   DiscountRate decimal(12,4) not null,
       WarehouseId INT not null,
       UserId INT not null,
       PosId INT not null,
       primary key (Id)
    )");

            // Each line carries VAT and surcharge rates, the purchase-to-sale unit factor and
            // per-line discounts, while PurchaseOrderDraftId and PurchaseOrderDraftLineIndex link
            // it to its header.
            db.ExecuteNonQuery(@"
 create table PurchaseOrderDraftLine (
        Id INT IDENTITY NOT NULL,
       ProductId INT not null,
       ProductName NVARCHAR(120) not null,
	   VatId INT not null,
	   VatRate DECIMAL(12,4) not null,
       SurchargeRate DECIMAL(12,4) not null,
	   PurchaseToSaleUnitFactor DECIMAL(12,3) not null,
	   Barcode NVARCHAR(50) not null,
       OrderedQuantity DECIMAL(12, 3) not null,
       PricePerPurchaseUnit DECIMAL(12, 3) not null,
       PurchaseOrderDraftId INT null,
       PurchaseOrderDraftLineIndex INT null,
	   CashDiscount decimal(12,3) not null,
	   DiscountRate decimal(12,4) not null,
       primary key (Id))");

            db.AddForeignKey("FK_PurchaseOrderDraft_WarehouseId_Warehouse", "PurchaseOrderDraft", "WarehouseId", "Warehouse");
            db.AddForeignKey("FK_PurchaseOrderDraft_UserId_User", "PurchaseOrderDraft", "UserId", "User");
            db.AddForeignKey("FK_PurchaseOrderDraft_PosId_Pos", "PurchaseOrderDraft", "PosId", "Pos");
            db.AddForeignKey("FK_PurchaseOrderDraftLine_PurchaseOrderDraftId_PurchaseOrderDraft", "PurchaseOrderDraftLine", "PurchaseOrderDraftId", "PurchaseOrderDraft");
        }

        void AddShowVatCodeToPrintTemplate(IDBContext db)
        {
            // Existing templates get 0 in the new bit column.
            db.AddNotNullColumn("PrintTemplate", "ShowVatCode", "bit", 0);
        }

        void AddInventoryDraft(IDBContext db)
        {
            // The header records reason, warehouse, user and POS, and its lines hold the expected
            // and actual stock per product in sale units.
            db.ExecuteNonQuery(@"
    create table InventoryDraft (
       Id INT IDENTITY NOT NULL,
       Date DATETIME not null,
	   LastModification DATETIME not null,
       Reason NVARCHAR(120) not null,
       WarehouseId INT not null,
       UserId INT not null,
       PosId INT not null,
       primary key (Id)
    )");
            db.ExecuteNonQuery(@"
 create table InventoryDraftLine (
        Id INT IDENTITY NOT NULL,
       ProductId INT not null,
       ProductName NVARCHAR(120) not null,
	   Barcode NVARCHAR(50) not null,
       ExpectedStockInSaleUnit DECIMAL(12, 3) not null,
       ActualStockInSaleUnit DECIMAL(12, 3) not null,
       InventoryDraftId INT null,
       InventoryDraftLineIndex INT null,
       primary key (Id))");

            db.AddForeignKey("FK_InventoryDraft_WarehouseId_Warehouse", "InventoryDraft", "WarehouseId", "Warehouse");
            db.AddForeignKey("FK_InventoryDraft_UserId_User", "InventoryDraft", "UserId", "User");
            db.AddForeignKey("FK_InventoryDraft_PosId_Pos", "InventoryDraft", "PosId", "Pos");
            db.AddForeignKey("FK_InventoryDraftLine_InventoryDraftId_InventoryDraft", "InventoryDraftLine", "InventoryDraftId", "InventoryDraft");
        }
    }
}
