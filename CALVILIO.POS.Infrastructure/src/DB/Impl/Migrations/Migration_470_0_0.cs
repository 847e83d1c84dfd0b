/*
 * Upgrades the point-of-sale database schema and data in one step. HasBeenApplied reports the step
 * as done once a column that Up adds already exists. Up runs a fixed sequence of private steps.
 * These add, rename and retype columns, create and drop tables, back-fill the new columns from
 * existing rows, and seed series, permissions and a custom action button. Three of the permission
 * and button steps read the server settings through the shared settingsStore and do nothing on
 * stockless installations.
 */
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using MsgStrings = CALVILIO.POS.Common.Localization.Res.Msg;
using Microsoft.Data.SqlClient;
using System;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_470_0_0 : Migration
    {
        /// <summary>
        /// Each of the three guarded steps calls Load on this store separately, so the settings are
        /// read once per step.
        /// </summary>
        readonly IObjectPersister<ServerSettings> settingsStore = new ServerSettingsStore();

        /// <summary>
        /// Only the CustomActionButton.ActionType column is checked, and Up adds it in its second
        /// step. The other changes made by Up are not inspected here.
        /// </summary>
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsColumn("CustomActionButton", "ActionType");
        }

        protected override void Up(IDBContext db)
        {
            RemoveDashboardShowWidgetPermission(db);
            // This must run before AddQuickPaymentButton, whose insert writes the ActionType
            // column added here.
            AddActionTypeToCustomActionButton(db);
            AddQuickPaymentButton(db);
            AddProductionAndStockUnit(db);
            AddTransferDetailsToStockChange(db);
            ChangeActionButtonIdColumnType(db);
            RemoveOrphanCardTransactions(db);
            AddCustomerAccountCode(db);
            IncrementCostPricePrecission(db);
            AddGStockQueue(db);
            AddRegularSupplier(db);
            AddSupplierReference(db);
            AddPurchaseWithoutSupplierConditionPermissions(db);
            AddPurchaseConditionAppliedToDocumentLines(db);
            AddPurchaseOrderStatus(db);
            AddSupplierAccountCode(db);
            AddAccountedToPurchaseInvoice(db);
            AddPurchaseSeriesToWarehouses(db);
            AddPurchaseSeriesToDocuments(db);
            RenamePurchaseDocumentNumberToSupplierDocumentNumber(db);
            AddUniqueRestrictionToTicketInCoverManagerReservation(db);
            AddShowDeliveryNoteDetailsInInvoiceToPrintTemplate(db);
            // This runs last, after the other action-button tables have been retyped in
            // ChangeActionButtonIdColumnType.
            ConvertSelectSaleLocationActionIdsToGuids(db);
        }

        void ConvertSelectSaleLocationActionIdsToGuids(IDBContext db)
        {
            db.AlterColumnType("DisplayProfileSelectLocationAction", "ActionButtonId", "uniqueidentifier");
        }

        void AddShowDeliveryNoteDetailsInInvoiceToPrintTemplate(IDBContext db)
        {
            // A not-null column needs a value for the rows already present, and the only value
            // supplied is true.
            db.AddNotNullColumn("PrintTemplate", "ShowDeliveryNoteDetailsInInvoice", "bit", true);
        }

        void RenamePurchaseDocumentNumberToSupplierDocumentNumber(IDBContext db)
        {
            // The draft tables are renamed along with the final documents, so drafts and documents
            // keep matching column names.
            db.RenameColumn("PurchaseOrder", "DocumentNumber", "SupplierDocumentNumber");
            db.RenameColumn("PurchaseOrderDraft", "DocumentNumber", "SupplierDocumentNumber");
            db.RenameColumn("IncomingDeliveryNote", "DocumentNumber", "SupplierDocumentNumber");
            db.RenameColumn("IncomingNoteDraft", "DocumentNumber", "SupplierDocumentNumber");
            db.RenameColumn("PurchaseInvoice", "DocumentNumber", "SupplierDocumentNumber");
        }

        void AddPurchaseSeriesToDocuments(IDBContext db)
        {
            AddSerieToPurchaseOrder(db);
            AddSerieToPurchaseInvoice(db);
            AddSerieToIncomingDeliveryNote(db);
        }

        void AddSerieToPurchaseOrder(IDBContext db)
        {
            // The series name stored for the purchase order document type becomes the Serie value
            // given to the existing orders.
            var serieName = db.ExecuteScalar("select Name from Serie where DocumentType = {0}".F((int)DocumentType.PurchaseOrder));
            db.AddNotNullColumn("PurchaseOrder", "Serie", "nvarchar(10)", serieName);
            db.AddNotNullColumn("PurchaseOrder", "Number", "int", 0);
            // Existing orders all start with Number 0, and this numbers them 1..n in Id order. For
            // example, Ids 4, 9 and 12 get 1, 2 and 3. It has to run before the unique (Serie,
            // Number) constraint below, which rows sharing Number 0 would violate.
            db.ExecuteNonQuery(@"
with PurchaseOrderNumber(PurchaseOrderId, Number) as 
(
	select 
		p.Id as PurchaseOrderId, ROW_NUMBER() over(order by p.Id) as Number
	from 
		PurchaseOrder p
)
update 
	po 
set 
	po.Number = pon.Number
from 
	PurchaseOrderNumber pon
	inner join PurchaseOrder po on po.Id = pon.PurchaseOrderId");

            db.ExecuteNonQuery("alter table PurchaseOrder add constraint UQ_PURCHASE_ORDER_SERIAL_NUMBER unique (Serie ASC, [Number] ASC)");
            // On an empty table max returns NULL, and a null result is folded into DBNull, so both
            // cases give 0. With three orders, LastNumber becomes 3, so the series continues from
            // the back-filled numbers.
            var lastNumber = db.ExecuteScalar("select max(Number) from PurchaseOrder") ?? DBNull.Value;
            var number = lastNumber == DBNull.Value ? 0 : Convert.ToInt32(lastNumber);
            db.ExecuteNonQuery("update Serie set LastNumber = {0} where DocumentType = {1}".F(number, (int)DocumentType.PurchaseOrder));
        }

        void AddSerieToPurchaseInvoice(IDBContext db)
        {
            // Same back-fill and numbering pattern as for purchase orders, applied to purchase
            // invoices.
            var serieName = db.ExecuteScalar("select Name from Serie where DocumentType = {0}".F((int)DocumentType.PurchaseInvoice));
            db.AddNotNullColumn("PurchaseInvoice", "Serie", "nvarchar(10)", serieName);
            db.AddNotNullColumn("PurchaseInvoice", "Number", "int", 0);
            db.ExecuteNonQuery(@"
with PurchaseInvoiceNumber(PurchaseInvoiceId, Number) as 
(
	select 
		p.Id as PurchaseInvoiceId, ROW_NUMBER() over(order by p.Id) as Number
	from 
		PurchaseInvoice p
)
update 
	pi 
set 
	pi.Number = pin.Number
from 
	PurchaseInvoiceNumber pin
	inner join PurchaseInvoice pi on pi.Id = pin.PurchaseInvoiceId");

            db.ExecuteNonQuery("alter table PurchaseInvoice add constraint UQ_PURCHASE_INVOICE_SERIAL_NUMBER unique (Serie ASC, [Number] ASC)");
            var lastNumber = db.ExecuteScalar("select max(Number) from PurchaseInvoice") ?? DBNull.Value;
            var number = lastNumber == DBNull.Value ? 0 : Convert.ToInt32(lastNumber);
            db.ExecuteNonQuery("update Serie set LastNumber = {0} where DocumentType = {1}".F(number, (int)DocumentType.PurchaseInvoice));
        }

        /// <summary>
        /// Same pattern again for incoming delivery notes. The join is written the other way round,
        /// but it matches rows by Id in the same way.
        /// </summary>
        private static void AddSerieToIncomingDeliveryNote(IDBContext db)
        {
            var serieName = db.ExecuteScalar("select Name from Serie where DocumentType = {0}".F((int)DocumentType.IncomingDeliveryNote));
            db.AddNotNullColumn("IncomingDeliveryNote", "Serie", "nvarchar(10)", serieName);
            db.AddNotNullColumn("IncomingDeliveryNote", "Number", "int", 0);
            db.ExecuteNonQuery(@"
with IncomingDeliveryNoteNumber(IncomingDeliveryNoteId, Number) as
(
	select
		n.Id as IncomingDeliveryNoteId, ROW_NUMBER() over(order by n.Id) as Number
	from
		IncomingDeliveryNote n
)
update
	idn
set
	idn.Number = idnn.Number
from
	IncomingDeliveryNote idn
	inner join IncomingDeliveryNoteNumber idnn on idn.Id = idnn.IncomingDeliveryNoteId");
            db.ExecuteNonQuery("alter table IncomingDeliveryNote add constraint UQ_INCOMING_DELIVERY_NOTE_SERIAL_NUMBER unique (Serie ASC, [Number] ASC)");
            var lastNumber = db.ExecuteScalar("select max(Number) from IncomingDeliveryNote") ?? DBNull.Value;
            var number = lastNumber == DBNull.Value ? 0 : Convert.ToInt32(lastNumber);
            db.ExecuteNonQuery("update Serie set LastNumber = {0} where DocumentType = {1}".F(number, (int)DocumentType.IncomingDeliveryNote));
        }

        void AddPurchaseSeriesToWarehouses(IDBContext db)
        {
            // All existing series names are collected so that the three new series below cannot
            // take a name already in use.
            var allSeries = db.GetDataTable("select Name from Serie").GetRows().Select(x => Convert.ToString(x["Name"])).ToArray();
            // GetSerieName returns the bare prefix when it is free. For example, with "PC" and
            // "PC1" already present it returns "PC2".
            var defaultPoSerieName = GetSerieName(allSeries, "PC");
            var defaultIdnSerieName = GetSerieName(allSeries, "AC");
            var defaultPiSerieName = GetSerieName(allSeries, "FC");
            // The new series use the literal document types 6, 7 and 8, start at LastNumber 0 and
            // are not for training.
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values('{0}', 6, 0, 0)".F(defaultPoSerieName));
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values('{0}', 7, 0, 0)".F(defaultIdnSerieName));
            db.ExecuteNonQuery("insert into Serie(Name, DocumentType, LastNumber, IsForTraining) values('{0}', 8, 0, 0)".F(defaultPiSerieName));
            // The columns start at 0 and are overwritten by the update below before the foreign
            // keys are added. GetSerieName chose names not present before the inserts, so each
            // subquery matches only the row inserted just above.
            db.AddNotNullColumn("Warehouse", "PurchaseOrderSerieId", "int", 0);
            db.AddNotNullColumn("Warehouse", "IncomingDeliveryNoteSerieId", "int", 0);
            db.AddNotNullColumn("Warehouse", "PurchaseInvoiceSerieId", "int", 0);
            db.ExecuteNonQuery(@"
update Warehouse set 
	PurchaseOrderSerieId = (select Id from Serie where Name = '{0}'),
	IncomingDeliveryNoteSerieId = (select Id from Serie where Name = '{1}'),
	PurchaseInvoiceSerieId = (select Id from Serie where Name = '{2}')".F(defaultPoSerieName, defaultIdnSerieName, defaultPiSerieName));
            db.AddForeignKey("FK_Warehouse_PurchaseOrderSerieId_Serie", "Warehouse", "PurchaseOrderSerieId", "Serie");
            db.AddForeignKey("FK_Warehouse_IncomingDeliveryNoteSerieId_Serie", "Warehouse", "IncomingDeliveryNoteSerieId", "Serie");
            db.AddForeignKey("FK_Warehouse_PurchaseInvoiceSerieId_Serie", "Warehouse", "PurchaseInvoiceSerieId", "Serie");
        }

        /// <summary>
        /// Appends 1, 2, 3 and so on to the prefix until the result is not in allSeries. The
        /// comparison is the ordinal, case-sensitive string equality of Contains.
        /// </summary>
        string GetSerieName(string[] allSeries, string prefix)
        {
            if (allSeries.Contains(prefix))
            {
                string suggestion;
                var index = 1;
                do
                {
                    suggestion = prefix + index++;
                } while (allSeries.Contains(suggestion));
                return suggestion;
            }
            return prefix;
        }

        void AddUniqueRestrictionToTicketInCoverManagerReservation(IDBContext db)
        {
            // Adding this constraint fails if existing reservations already repeat a TicketId.
            db.ExecuteNonQuery("alter table CoverManagerReservation add unique nonclustered (TicketId asc)");
        }

        void AddAccountedToPurchaseInvoice(IDBContext db)
        {
            // Invoices with PendingAmount 0 get Accounted = 1. All others keep the false value
            // supplied for new rows.
            db.AddNotNullColumn("PurchaseInvoice", "Accounted", "bit", false);
            db.ExecuteNonQuery("update PurchaseInvoice set Accounted = 1 where PendingAmount = 0");
            // Status starts as Unpaid for every invoice, then invoices with nothing pending are
            // set to the literal 1.
            db.AddNotNullColumn("PurchaseInvoice", "Status", "int", PurchaseInvoiceStatus.Unpaid);
            db.ExecuteNonQuery("update PurchaseInvoice set Status = 1 where PendingAmount = 0");
        }

        void AddPurchaseOrderStatus(IDBContext db)
        {
            // Existing orders are marked confirmed, and every stored Status is shifted up by one:
            // 0 becomes 1 and 2 becomes 3. HasBeenApplied keeps this from running twice, which
            // would shift the values again.
            db.AddNotNullColumn("PurchaseOrder", "Confirmed", "bit", true);
            db.ExecuteNonQuery("update PurchaseOrder set Status = Status + 1");
        }

        void AddSupplierAccountCode(IDBContext db)
        {
            db.AddNotNullColumn("Supplier", "AccountCode", "nvarchar(100)", "");
        }

        void AddPurchaseConditionAppliedToDocumentLines(IDBContext db)
        {
            db.AddNotNullColumn("PurchaseOrderDraftLine", "HasPurchaseConditionApplied", "bit", false);
            db.AddNotNullColumn("PurchaseOrderLine", "HasPurchaseConditionApplied", "bit", false);
            db.AddNotNullColumn("IncomingNoteDraftLine", "HasPurchaseConditionApplied", "bit", false);
            db.AddNotNullColumn("IncomingDeliveryNoteLine", "HasPurchaseConditionApplied", "bit", false);
        }

        void AddPurchaseWithoutSupplierConditionPermissions(IDBContext db)
        {
            // Profiles holding permission 11003 or 13502 receive 10078. DISTINCT gives a profile
            // holding both only one new row.
            if (settingsStore.Load().InstallationType == InstallationType.Stockless) return;

            db.ExecuteNonQuery(
                @"
INSERT INTO ProfilePermission(ProfileId, Permission)
SELECT DISTINCT ProfileId, 10078
FROM ProfilePermission
WHERE Permission in (11003, 13502)
");
        }

        void AddSupplierReference(IDBContext db)
        {
            db.AddNotNullColumn("PurchaseOrderDraftLine", "SupplierReference", "nvarchar(100)", "");
            db.AddNotNullColumn("PurchaseOrderLine", "SupplierReference", "nvarchar(100)", "");
            db.AddNotNullColumn("IncomingNoteDraftLine", "SupplierReference", "nvarchar(100)", "");
            db.AddNotNullColumn("IncomingDeliveryNoteLine", "SupplierReference", "nvarchar(100)", "");
        }

        /// <summary>
        /// The foreign keys are created before the copy, so every copied pair must point at an
        /// existing product and supplier. A pair repeated in ProductRegularSupplier would break the
        /// new unique (ProductId, SupplierId) rule.
        /// </summary>
        void AddRegularSupplier(IDBContext db)
        {
            db.ExecuteNonQuery(@"
create table RegularSupplier (
        Id INT IDENTITY NOT NULL,
       ProductId INT not null,
       SupplierId INT not null,
       primary key (Id),
      unique (ProductId, SupplierId)
)");
            db.AddForeignKey("FK_RegularSupplier_ProductId_Product", "RegularSupplier", "ProductId", "Product");
            db.AddForeignKey("FK_RegularSupplier_SupplierId_Supplier", "RegularSupplier", "SupplierId", "Supplier");
            db.ExecuteNonQuery(@"
INSERT INTO RegularSupplier(ProductId, SupplierId)
SELECT ProductId, SupplierId
FROM ProductRegularSupplier");
            // The old table is dropped only after its pairs have been copied above.
            db.DeleteTable("ProductRegularSupplier");

            // A reference is keyed by regular supplier, reference text and unit, so one supplier
            // can hold the same reference in several units.
            db.ExecuteNonQuery(@"
 create table SupplierReference (
       RegularSupplierId INT not null,
       Reference NVARCHAR(100) not null,
       UnitId INT not null,
       primary key (RegularSupplierId, Reference, UnitId)
  )");
            db.AddForeignKey("FK_SupplierReference_RegularSupplierId_RegularSupplier", "SupplierReference", "RegularSupplierId", "RegularSupplier");
            db.AddForeignKey("FK_SupplierReference_UnitId_UnitOfMeasurement", "SupplierReference", "UnitId", "UnitOfMeasurement");

            // Conditions are numbered per regular supplier by PurchaseConditionIndex. WarehouseId
            // is nullable, so a condition need not name a warehouse.
            db.ExecuteNonQuery(@"
 create table PurchaseCondition (
       RegularSupplierId INT not null,
       WarehouseId INT null,
       UnitId INT not null,
       Price DECIMAL(17, 8) not null,
       DiscountRate DECIMAL(12, 3) not null,
       CashDiscount DECIMAL(17, 8) not null,
       FromDate DATETIME not null,
       ToDate DATETIME not null,
       PurchaseConditionIndex INT not null,
       primary key (RegularSupplierId, PurchaseConditionIndex)
    )");

            db.AddForeignKey("FK_PurchaseCondition_UnitId_UnitOfMeasurement", "PurchaseCondition", "UnitId", "UnitOfMeasurement");
            db.AddForeignKey("FK_PurchaseCondition_WarehouseId_Warehouse", "PurchaseCondition", "WarehouseId", "Warehouse");
            db.AddForeignKey("FK_PurchaseCondition_RegularSupplierId_RegularSupplier", "PurchaseCondition", "RegularSupplierId", "RegularSupplier");
        }

        void AddGStockQueue(IDBContext db)
        {
            // Queue table for pending messages, each with its cached XML payload and the text of
            // its last error.
            db.ExecuteNonQuery(@"
create table GStockMessage (
	Id int identity(1,1) primary key,
	WorkplaceId integer not null,
	BusinessDay datetime not null,
	XmlCachedData TEXT not null,
	LastError nvarchar(2048) not null
)");
        }

        void IncrementCostPricePrecission(IDBContext db)
        {
            // The index includes PricePerPurchaseUnit and CashDiscount, and SQL Server refuses to
            // change the type of a column that an index depends on. So the index is dropped first
            // and rebuilt with the same columns at the end.
            db.ExecuteNonQuery("drop index IncomingDeliveryNoteLine.idx_incomingdeliverynoteline_incomingdeliverynoteid");
            // decimal(17,8) keeps 8 digits after the point and 9 before it.
            db.AlterColumnType("SaleFormatPrice", "ReferenceCostPrice", "decimal(17,8)");
            db.AlterColumnType("Product", "CostPrice", "decimal(17,8)"); 
            db.AlterColumnType("TicketLine", "UnitCostPrice", "decimal(17,8)");
            db.AlterColumnType("TicketLine", "TotalCostPrice", "decimal(17,8)");
            db.AlterColumnType("TicketLine", "ProductCostPrice", "decimal(17,8)");
            db.AlterColumnType("TicketLineAddin", "CostPrice", "decimal(17,8)");
            db.AlterColumnType("IncomingDeliveryNoteLine", "PricePerPurchaseUnit", "decimal(17,8)");
            db.AlterColumnType("IncomingDeliveryNoteLine", "CashDiscount", "decimal(17,8)");
            db.AlterColumnType("IncomingDeliveryNoteLine", "TotalAmount", "decimal(17,8)");
            db.AlterColumnType("IncomingNoteDraftLine", "PricePerPurchaseUnit", "decimal(17,8)");
            db.AlterColumnType("IncomingNoteDraftLine", "CashDiscount", "decimal(17,8)");
            db.AlterColumnType("PurchaseOrderLine", "PricePerPurchaseUnit", "decimal(17,8)");
            db.AlterColumnType("PurchaseOrderLine", "CashDiscount", "decimal(17,8)");
            db.AlterColumnType("PurchaseOrderLine", "TotalAmount", "decimal(17,8)");
            db.AlterColumnType("PurchaseOrderDraftLine", "PricePerPurchaseUnit", "decimal(17,8)");
            db.AlterColumnType("PurchaseOrderDraftLine", "CashDiscount", "decimal(17,8)");

            // recreate dropped index
            db.ExecuteNonQuery(@"
			create nonclustered index idx_incomingdeliverynoteline_incomingdeliverynoteid
			on IncomingDeliveryNoteLine (IncomingDeliveryNoteId)
			include (Id,ProductId,PricePerPurchaseUnit,CashDiscount,DiscountRate)");
        }

        void AddCustomerAccountCode(IDBContext db)
        {
            db.AddNotNullColumn("Customer", "AccountCode", "nvarchar(100)", "");
        }

        void RemoveOrphanCardTransactions(IDBContext db)
        {
            // The IS NOT NULL filter matters: NOT IN against a list that contains NULL matches no
            // row, so without it nothing would be deleted.
            db.ExecuteNonQuery(@"
delete from CardTransaction 
where Id not in (select CardTransactionId from DocumentPayment where CardTransactionId is not null)");
        }

        void ChangeActionButtonIdColumnType(IDBContext db)
        {
            // These are written as raw ALTER statements so that NOT NULL is stated explicitly for
            // each table.
            db.ExecuteNonQuery("alter table DisplayProfileQuickAction alter column ActionButtonId uniqueidentifier not null");
            db.ExecuteNonQuery("alter table DisplayProfileCommonAction alter column ActionButtonId uniqueidentifier not null");
            db.ExecuteNonQuery("alter table DisplayProfileOtherAction alter column ActionButtonId uniqueidentifier not null");           
        }
        void RemoveDashboardShowWidgetPermission(IDBContext db)
        {
            // Each profile holding 14300 receives the five permissions 15800 to 15804 through the
            // cross join. The insert has to come before the delete, which removes 14300 itself. On
            // stockless installations 14300 is left in place.
            if (settingsStore.Load().InstallationType == InstallationType.Stockless) return;

            db.ExecuteNonQuery(
@"
with WidgetPermissions as (
 select 15800 as Permission 
	union all 
 select 15801 as Permission
	union all
 select 15802 as Permission
	union all
 select 15803 as Permission
	union all
 select 15804 as Permission
)
insert into ProfilePermission
select distinct pp.ProfileId, p.Permission 
from 
	ProfilePermission pp, WidgetPermissions p 
where 
	pp.Permission = 14300
");
            db.ExecuteNonQuery("delete from ProfilePermission where Permission = 14300");
        }

        void AddActionTypeToCustomActionButton(IDBContext db)
        {
            // Existing buttons are given the External action type.
            db.AddNotNullColumn("CustomActionButton", "ActionType",  "int", CustomActionType.External);
        }

        void AddQuickPaymentButton(IDBContext db)
        {
            // The new permission's name is built from the localized button text, and its id is
            // read back from the same batch.
            if (settingsStore.Load().InstallationType == InstallationType.Stockless) return;

            const CustomPermissionApplicationType applicationType = CustomPermissionApplicationType.Pos;
            const string QUICK_PAYMENT_SCREEN_ID = "{95A54825-0BCB-45a3-969E-4AA2F9EDD103}";
            const string QUICK_PAYMENT_COMMAND = "direct-payment:1";
            string buttonText = Localize.Text(Res.Web.DO_QUICK_PAYMENT_ACTION_BTN);
            var permissionName = Localize.Text(MsgStrings.MSG_ACTION_BUTTON_PERMISSION_NAME, buttonText);

            // The localized name is sent as the @name parameter rather than placed in the SQL
            // text.
            var permissionId = ExecuteScalarWithName(db, "insert into CustomPermission(Name, ApplicationType) values(@name, {0}); select @@identity".F((int)applicationType), permissionName);
            db.WithCommand(@"
insert into CustomActionButton(Text, Command, ActionId, Image, PermissionId, ActionType) 
values (@text, @command, @actionId, @image, @permissionId, @actionType)", c =>
                {
                    // The cast requires the context to hand out SqlCommand instances. With any
                    // other command type it throws InvalidCastException.
                    var sqlCmd = ((SqlCommand)c);
                    sqlCmd.Parameters.AddWithValue("@text", buttonText);
                    sqlCmd.Parameters.AddWithValue("@command", QUICK_PAYMENT_COMMAND);
                    sqlCmd.Parameters.AddWithValue("@actionId", QUICK_PAYMENT_SCREEN_ID);
                    // The button image is stored as the bytes decoded from this Base64 text.
                    sqlCmd.Parameters.AddWithValue("@image", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAEAAAABACAYAAACqaXHeAAAAAXNSR0IArs4c6QAABMhJREFUeJztmr9yIkcQxr/euyoJJeYNvAokVhCYewOcu+oY6nKLzJnQE0h+AqHMGSh3aVCVc6QnMBewglMAegMpOYlAfA4WoeXPArPAItftL9udmd6e3p6Znp4BYmJiYmJiYmJiYmJifkBk0woE0dR7WQsfPhPMErAFkvWXE2wI0BVIo4+Xq4y6a4T5zrsywK12bIJHgOQB2IbNuwBrAjk/UK3uoo3ehQE62k5+x/aZAIerkEeguoPn413VfZhXd+MGcPV+npCKQJKrlEvwQcBiWn2rzaq3UQM0tVNZ1V8PgkA1o1rFoPKNGKCj7eQTtiqDsR4BrCXQK04bEh+jUWCUaDsPAJJ/whYAqImS8Re/ffkjR0sqAjGdhUGwK30W//n7r+ugOku6/QXJpIh8Dtec52nVLvnfWBNVxKqG6TwACMSmJZWgclfv50N3nrhJq9ZhptBewnPkyNX7I+0nDABwudmYMnVe6Wg7SQQbZ7ZM3FMw9CqSVyAfw4mSSkfbwz5OGEDIPIn7UMKJe2F/6h9+wnbZeKkjbgT4NV1o2RnVOn19nSm08+lCOylAEYa6CiT5hO3y23MEeBEeOobNLtKqNXe4dLSd/M6taxH5xUS4ALsHqtWdMgRWD8HS/FojDW4W6TwA7Kruw470cqae8KpTJAYAzGZtEZz6n129n3e1U317dupNvTfcHO2q7gOEZRjh6bR2AwwUNVpVDlRrOOF57S0NjsjIAVbdP5kl0KvCDNvbca6dD0bLFsGxbe309t5ktnXy+vyELePlVWDl1m8AMju/0hsCyY4tU9XgJU9KTZ3619VOHZAzc9WQ+7hM5AcsEP0JfjaV+YztPIAqAByoVrep93IzPMHIwOO6WctEfgMFZkZ/YRTsg2e32hnqlFF3DX8cAPCc5FdTudN0s5aO/IDA6C8sAkn2Qe2f6f2kVbuUKbSzxMsnEDfLfMtaJvIDZkd/y+B5jlW/1c6J3xv8ZNRdI11o5QAeh//OmnG1w9VImtzJ+Wlq51SAk6DyINa+CqxirHqC3uYSVzsdV6eO/MU7eC6bbpBIfo0iElw4Q+vjAuirGePbBqTs6tTQI7xoUGbm/6bptv6MkEgDgEko7N8E1dxLpxu4lFLyAIYhMIGuyZgWwXUEHvBi+Fc4krejIDDE9ecIAEAMQ26iv34DZNRdw2ynNrpxyqjWqQBFyFuI7M0rPB6NDQCCi3sacZ9Rd41IcoKuTpUBOQpqNykHf453bh7mq4C3qkSSExSI0VZVgJNb7SwcW7g6dWS6BL7qFElOcHBWd2EkBqi4OqWbl6lAt77VTm6wETLMBXB4fhhZTjCB55J5IlPyIlJztUNvGHm42qm72ukQqAPIGSr5mEBvOLwiPRnyUtKWDtOWYCOj2p88OctEl33lPy+M/GhskNr6PUxbAlUBk+FPlSbD6Y2cDTYvU7XwpzvhIHk17VAloqToKDvSOyR5FdX3SF7tSG/q3LTR4/FlhsPizN5FvosLEqBUIfLTSgWTjxAezrsgsZEh4CetvtUS0rNhGCfMhucJ6dnzOg+8Aw/wM7gkVQIlb5xMJe4hrAmk/L+7JDWNpt7LCqwciRwAe/zsb5Bo6Yrgmuhfh70mFxMTExMTExMTE/OD8h+ioyAKa2FoTQAAAABJRU5ErkJggg=="));
                    sqlCmd.Parameters.AddWithValue("@permissionId", permissionId);
                    sqlCmd.Parameters.AddWithValue("@actionType", CustomActionType.DirectPayment);
                    sqlCmd.ExecuteNonQuery();
                });
            // Every profile holding 303 or 331 is granted the new permission, with DISTINCT
            // preventing duplicate rows.
            db.ExecuteNonQuery(
@"
INSERT INTO ProfileCustomPermission(ProfileId, PermissionId)
SELECT DISTINCT ProfileId, {0}
FROM ProfilePermission
WHERE Permission in (303, 331)".F(permissionId));
        }

        static object ExecuteScalarWithName(IDBContext db, string sql, string name)
        {
            object result = null;
            db.WithCommand(sql, c =>
                {
                    var sqlCmd = ((SqlCommand)c);
                    sqlCmd.Parameters.AddWithValue("@name", name);
                    result = sqlCmd.ExecuteScalar();
                });
            return result;
        }

        void AddProductionAndStockUnit(IDBContext db)
        {
            // The columns are created nullable, filled by the updates below, and only then given
            // foreign keys.
            db.AddNullColumn("Product", "StockUnitId", "int");
            db.AddNullColumn("Product", "ProductionUnitId", "int");

            var defaultStockUnitId = GetAndCreateDefaultStockUnitId(db);
            // Only products of Type 'P' are touched. Those without a purchase unit receive the
            // default stock unit.
            db.ExecuteNonQuery("update Product set StockUnitId = {0} where PurchaseUnitId is null and Type='P'".F(defaultStockUnitId));
            // A product with a purchase unit gets, as its stock unit, the base unit of the
            // measurement system that purchase unit belongs to. If that system has no base unit,
            // the result is NULL. If it has more than one, the subquery returns several values and
            // the update fails.
            db.ExecuteNonQuery(@"
update Product 
set StockUnitId = (
	select Id 
	from UnitOfMeasurement 
	where 
		SystemOfMeasurementId = (select SystemOfMeasurementId from UnitOfMeasurement where Id = PurchaseUnitId) 
		and IsBase = 1) 
where PurchaseUnitId is not null and Type='P'");
            // This runs after the stock unit has already been derived from PurchaseUnitId. Origin
            // 3 products then move that unit to ProductionUnitId and clear PurchaseUnitId.
            db.ExecuteNonQuery(@"
update Product 
set ProductionUnitId = PurchaseUnitId, PurchaseUnitId = null
where Origin = 3 and Type='P'");
            
            db.AddForeignKey("FK_Product_StockUnitId_UnitOfMeasurement", "Product", "StockUnitId", "UnitOfMeasurement");
            db.AddForeignKey("FK_Product_ProductionUnitId_UnitOfMeasurement", "Product", "ProductionUnitId", "UnitOfMeasurement");
        }

        /// <summary>
        /// Looks up the measurement system whose name is the localized default text. If none
        /// exists, it creates the system plus a base unit with the same name and factor 1, and
        /// returns the new unit's id. Otherwise it returns the id of the existing system's base
        /// unit.
        /// </summary>
        int GetAndCreateDefaultStockUnitId(IDBContext db)
        {
            var hasSystemOfMeasurement = ExecuteScalarWithName(db,
                "select Id from SystemOfMeasurement where Name = @name",
                Localize.Text(MsgStrings.MSG_DEFAULT_SYSTEM_OF_MEASURE));

            // Both DBNull and null are checked, because either can come back when no row matches.
            if(hasSystemOfMeasurement == DBNull.Value || hasSystemOfMeasurement == null)
            {
                var systemOfMeasurementId = ExecuteScalarWithName(db,
                    @"
insert into SystemOfMeasurement([Name], DeletionDate) values (@name, null); 
select @@identity", Localize.Text(MsgStrings.MSG_DEFAULT_SYSTEM_OF_MEASURE));
                return Convert.ToInt32(ExecuteScalarWithName(db,
                    @"
insert into UnitOfMeasurement([Name], IsBase, UnitToBaseFactor, SystemOfMeasurementId) values(@name, 1, 1, {0}); 
select @@identity".F(systemOfMeasurementId), Localize.Text(MsgStrings.MSG_DEFAULT_SYSTEM_OF_MEASURE)));
            } 

            return Convert.ToInt32(db.ExecuteScalar(
                @"
select Id 
from UnitOfMeasurement 
where SystemOfMeasurementId = {0} and IsBase = 1".F(hasSystemOfMeasurement)));
        }

        void AddTransferDetailsToStockChange(IDBContext db)
        {
            db.AddNullColumn("StockChange", "ReceptionDate", "datetime");
            db.AddNullColumn("StockChange", "TransferState", "int");
            db.AddNullColumn("StockChange", "FixedStockChangeId", "int");
            // Only rows of Type 1 are back-filled, with ReceptionDate copied from Date and
            // TransferState set to 2. All other rows keep NULL in both columns.
            db.ExecuteNonQuery("update StockChange set ReceptionDate = [Date], TransferState = 2 where [Type] = 1");
            // This foreign key points StockChange at itself, so FixedStockChangeId, when set, must
            // name another StockChange row.
            db.AddForeignKey("FK_StockChange_FixedStockChangeId_StockChange", "StockChange", "FixedStockChangeId", "StockChange");
        }
    }
}
