/*
 * Schema migration that adds supplier, warehouse, payment-method, message, kitchen-template and
 * service-charge columns, widens reservation notes, and deletes custom action buttons tied to
 * deleted payment methods. Up runs the steps in a fixed order. Most steps add NOT NULL columns
 * whose given default fills every existing row. HasBeenApplied treats the presence of the supplier
 * column that Up adds first as proof the migration has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_490_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The column checked here is the one AddShowSupplierProductsOnly creates, which is the
            // first step Up runs.
            return db.ExistsColumn("Supplier", "ShowSupplierProductsInPurchaseDocumentOnly");
        }

        protected override void Up(IDBContext db)
        {
            AddShowSupplierProductsOnly(db);
            AddWarnIfPurchaseDocumentAlreadyExists(db);
            AddUpdatePricePolicyToWarehouse(db);
            RemoveCustomActionButtonsFromDeletedPaymentMethods(db);
            ChangeCoverManagerReservationNotesType(db);
            AddMachineIdToMessageNotification(db);
            AddServiceCharge(db);
            AddExtractTipFromCashdrawerToPaymentMethod(db);
            AddKitchenPrintTemplateSplitMode(db);
        }

        private void AddKitchenPrintTemplateSplitMode(IDBContext db)
        {
            // The new column starts at 0 so it can be added as NOT NULL before the old value is
            // copied in.
            db.AddNotNullColumn("KitchenPrintTemplate", "SplitMode", "int", 0);
            // Each row's old setting is copied before the old column is dropped on the next line;
            // swapping the two steps would lose the setting for every existing template.
            db.ExecuteNonQuery("update KitchenPrintTemplate set SplitMode = SplitPreparationByOrder");
            db.RemoveColumn("KitchenPrintTemplate", "SplitPreparationByOrder");
        }

        /// <summary>
        /// Each document table gets the same six amount columns. The Workplace and Ticket steps
        /// also add the rate, VAT and apply-to settings.
        /// </summary>
        private void AddServiceCharge(IDBContext db)
        {
            AddServicheChargeToWorkplace(db);
            AddServiceChargeToTicket(db);
            AddServiceChargeToDeliveryNote(db);
            AddServiceChargeToSalesOrder(db);
            AddServiceChargeToInvoice(db);
        }

        private void AddServiceChargeToInvoice(IDBContext db)
        {
            // Amounts use Decimal(12,3): nine integer digits and three decimals, for example
            // 123456789.123. Existing invoices get 0 for every service charge amount.
            db.AddNotNullColumn("Invoice", "ServiceChargeNet", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Invoice", "ServiceChargeGross", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Invoice", "ServiceChargeTax", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Invoice", "ServiceChargeVatRate", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Invoice", "ServiceChargeSurcharge", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Invoice", "ServiceChargeSurchargeRate", "Decimal(12,3)", 0m);
        }

        private void AddServiceChargeToSalesOrder(IDBContext db)
        {
            db.AddNotNullColumn("SalesOrder", "ServiceChargeNet", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("SalesOrder", "ServiceChargeGross", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("SalesOrder", "ServiceChargeTax", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("SalesOrder", "ServiceChargeVatRate", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("SalesOrder", "ServiceChargeSurcharge", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("SalesOrder", "ServiceChargeSurchargeRate", "Decimal(12,3)", 0m);
        }

        private void AddServiceChargeToDeliveryNote(IDBContext db)
        {
            db.AddNotNullColumn("DeliveryNote", "ServiceChargeNet", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("DeliveryNote", "ServiceChargeGross", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("DeliveryNote", "ServiceChargeTax", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("DeliveryNote", "ServiceChargeVatRate", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("DeliveryNote", "ServiceChargeSurcharge", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("DeliveryNote", "ServiceChargeSurchargeRate", "Decimal(12,3)", 0m);
        }

        private void AddServiceChargeToTicket(IDBContext db)
        {
            // Columns prefixed Applied hold the settings in force when the ticket was charged.
            // Their rates use Decimal(12,6), six integer and six decimal digits, for example 10.5
            // stored as 10.500000. The plain ServiceCharge columns below hold the resulting
            // amounts at three decimals.
            db.AddNotNullColumn("Ticket", "AppliedServiceChargeRate", "Decimal(12,6)", 0m);
            // The enum value TicketType.VatNotIncluded is stored as its integer in an INT column
            // and becomes the value of every existing ticket.
            db.AddNotNullColumn("Ticket", "AppliedServiceChargeApplyTo", "INT", TicketType.VatNotIncluded);
            db.AddNotNullColumn("Ticket", "AppliedServiceChargeIgnoreTicketDiscounts", "BIT", false);
            db.AddNotNullColumn("Ticket", "AppliedServiceChargeVatId", "INT", 0);
            db.AddNotNullColumn("Ticket", "AppliedServiceChargeVatRate", "Decimal(12,6)", 0m);
            db.AddNotNullColumn("Ticket", "AppliedServiceChargeSurchargeRate", "Decimal(12,6)", 0m);
            db.AddNotNullColumn("Ticket", "ServiceChargeNet", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Ticket", "ServiceChargeGross", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Ticket", "ServiceChargeTax", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Ticket", "ServiceChargeVatRate", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Ticket", "ServiceChargeSurcharge", "Decimal(12,3)", 0m);
            db.AddNotNullColumn("Ticket", "ServiceChargeSurchargeRate", "Decimal(12,3)", 0m);
        }

        private void AddServicheChargeToWorkplace(IDBContext db)
        {
            // Workplace holds the default service charge settings, matching the Applied columns on
            // Ticket. Existing workplaces start with a rate of 0.
            db.AddNotNullColumn("Workplace", "ServiceChargeRate", "Decimal(12,6)", 0m);
            db.AddNotNullColumn("Workplace", "ServiceChargeApplyTo", "INT", TicketType.VatNotIncluded);
            db.AddNotNullColumn("Workplace", "ServiceChargeIgnoreTicketDiscounts", "BIT", false);
            // Takes any one enabled VAT as the default for existing workplaces; if none is enabled
            // any existing VAT row is taken instead.
            var vatId = db.ExecuteScalar("select top 1 Id from Vat order by Enabled desc");
            db.AddNotNullColumn("Workplace", "ServiceChargeVatId", "INT", vatId);

            // The foreign key is created only after the column exists and every existing Workplace
            // row has been given the Vat id selected above.
            db.AddForeignKey("FK_Workplace_ServiceChargeVatId_Vat", "Workplace", "ServiceChargeVatId", "Vat");
        }

        private void AddExtractTipFromCashdrawerToPaymentMethod(IDBContext db)
        {
            db.AddNotNullColumn("PaymentMethod", "ExtractTipFromCashdrawer", "bit", false); // false por defecto
        }

        private void AddMachineIdToMessageNotification(IDBContext db)
        {
            // Existing notifications get an empty machine id, because the column cannot be null.
            db.AddNotNullColumn("MessageNotification", "MachineId", "nvarchar(100)", "");
        }

        private void ChangeCoverManagerReservationNotesType(IDBContext db)
        {
            // Only the type of Notes changes, to Text; the column and its data stay in place.
            db.AlterColumnType("CoverManagerReservation", "Notes", "Text");
        }

        private void AddUpdatePricePolicyToWarehouse(IDBContext db)
        {
            // Existing warehouses take PurchaseCostPricePolicy.PurchasePrice, stored as its
            // integer value.
            db.AddNotNullColumn("Warehouse", "UpdateCostPricePolicy", "int", PurchaseCostPricePolicy.PurchasePrice);
        }

        private void AddShowSupplierProductsOnly(IDBContext db)
        {
            db.AddNotNullColumn("Supplier", "ShowSupplierProductsInPurchaseDocumentOnly", "bit", false);
        }
        private void AddWarnIfPurchaseDocumentAlreadyExists(IDBContext db)
        {
            db.AddNotNullColumn("Supplier", "WarnIfPurchaseDocumentAlreadyExists", "bit", false);
        }

        private void RemoveCustomActionButtonsFromDeletedPaymentMethods(IDBContext db)
        {
            // Ids are kept as strings so they can be joined with commas, for example 3,8,12, into
            // the IN lists below.
            var actionButtonIds = new List<string>();
            // This selects buttons of ActionType 1 whose Command, with the 'direct-payment:'
            // prefix removed, is the id of a payment method that has a DeletionDate. For example,
            // Command 'direct-payment:7' gives 7. If PaymentMethod 7 is deleted, that button is
            // selected.
            db.ExecuteReader(@"
select Id 
from CustomActionButton 
where ActionType = 1 and (case when ActionType = 1 then convert(int, replace(Command, 'direct-payment:', '')) end) in (select Id from PaymentMethod where DeletionDate is not null)",
            x => actionButtonIds.Add(Convert.ToString(x[0])));

            // When no button matches, all three deletes are skipped.
            if (actionButtonIds.Any())
            {
                // The permission ids must be read before the buttons are deleted, because they are
                // taken from the button rows themselves.
                var permissions = new List<string>();
                db.ExecuteReader(@"
select PermissionId 
from CustomActionButton 
where Id in ({0})".F(string.Join(",", actionButtonIds.ToArray())),
                x => permissions.Add(Convert.ToString(x[0])));
                db.ExecuteNonQuery("delete from CustomActionButton where Id in ({0})".F(string.Join(",", actionButtonIds.ToArray())));
                // The profile links are removed before the CustomPermission rows they refer to,
                // which are deleted on the next line.
                db.ExecuteNonQuery("delete from ProfileCustomPermission where PermissionId in ({0})".F(string.Join(",", permissions.ToArray())));
                db.ExecuteNonQuery("delete from CustomPermission where Id in ({0})".F(string.Join(",", permissions.ToArray())));
            }
        }
    }
}
