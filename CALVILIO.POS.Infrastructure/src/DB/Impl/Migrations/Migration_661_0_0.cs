/*
 * Widens every listed tax rate and surcharge rate column to decimal(12,6) not null across sales,
 * purchase and tax adjustment tables. Up calls one method that works through three local helpers.
 * Sales tables name their slots TaxNRate and purchase tables TaxNVatRate, each for N from 1 to 10.
 * Tax adjustment tables also need their primary key rebuilt. Because HasBeenApplied returns false,
 * the migration never reports itself as applied.
 */
namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_661_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // Se puede dejar siempre aplicar porque en realidad si se ejecuta dos veces aplica los cambios de nuevo pero da igual.
            // Incluso en firebird porque la columna existe y además se vuelve a establecer el tipo
            return false;
        }

        protected override void Up(IDBContext db)
        {
            ChangeSurchageRateToThreeDecimalPlaces(db);
        }

        private void ChangeSurchageRateToThreeDecimalPlaces(IDBContext db)
        {
            void ChangeTaxNColumnsInSalesTable(string table)
            {
                for (var i = 1; i <= 10; i++)
                {
                    db.AlterColumnType(table, $"Tax{i}Rate", "decimal(12,6) not null");
                    db.AlterColumnType(table, $"Tax{i}SurchargeRate", "decimal(12,6) not null");
                }
            }

            void ChangeTaxNColumnsInPurchaseTable(string table)
            {
                for (var i = 1; i <= 10; i++)
                {
                    db.AlterColumnType(table, $"Tax{i}VatRate", "decimal(12,6) not null");
                    db.AlterColumnType(table, $"Tax{i}SurchargeRate", "decimal(12,6) not null");
                }
            }
            
            void ChangeTaxColumnsInTaxAdjustmentTable(string table)
            {
                // VatRate and SurchargeRate are part of the primary key, so the key is dropped
                // before their types change and is recreated afterwards under the same name. The
                // first key column comes from the table name: PurchaseOrderTaxAdjustment gives
                // PurchaseOrderId and IncomingDeliveryNoteTaxAdjustment gives
                // IncomingDeliveryNoteId.
                var pkName = db.GetPrimaryKeyName(table);
                db.DropConstraint(table, pkName);
                db.AlterColumnType(table, "VatRate", "decimal(12,6) not null");
                db.AlterColumnType(table, "SurchargeRate", "decimal(12,6) not null");
                // Gross, Tax and Surcharge stay in the rebuilt key, so a row is identified by its
                // rates and amounts as well as its owner and VatId.
                db.AddNamedPrimaryKey(table, pkName, new[] { table.Replace("TaxAdjustment", "Id"), "VatId", "VatRate", "SurchargeRate", "Gross", "Tax", "Surcharge" });
            }

            // Vat
            db.AlterColumnType("Vat", "VatRate", "decimal(12,6) not null");
            db.AlterColumnType("Vat", "SurchargeRate", "decimal(12,6) not null");
            // Ticket
            ChangeTaxNColumnsInSalesTable("Ticket");
            // Ticket Lines
            db.AlterColumnType("TicketLine", "VatRate", "decimal(12,6) not null");
            db.AlterColumnType("TicketLine", "SurchargeRate", "decimal(12,6) not null");
            db.AlterColumnType("TicketLineAddin", "VatRate", "decimal(12,6) not null");
            db.AlterColumnType("TicketLineAddin", "SurchargeRate", "decimal(12,6) not null");
            // Others sales table
            ChangeTaxNColumnsInSalesTable("SalesOrder");
            ChangeTaxNColumnsInSalesTable("DeliveryNote");
            ChangeTaxNColumnsInSalesTable("Invoice");
            // Purchase order
            ChangeTaxNColumnsInPurchaseTable("PurchaseOrder");
            ChangeTaxColumnsInTaxAdjustmentTable("PurchaseOrderTaxAdjustment");
            db.AlterColumnType("PurchaseOrderLine", "VatRate", "decimal(12,6) not null");
            db.AlterColumnType("PurchaseOrderLine", "SurchargeRate", "decimal(12,6) not null");
            db.AlterColumnType("PurchaseOrderDraftLine", "VatRate", "decimal(12,6) not null");
            db.AlterColumnType("PurchaseOrderDraftLine", "SurchargeRate", "decimal(12,6) not null");
            // Incoming delivery note
            ChangeTaxNColumnsInPurchaseTable("IncomingDeliveryNote");
            ChangeTaxColumnsInTaxAdjustmentTable("IncomingDeliveryNoteTaxAdjustment");
            db.AlterColumnType("IncomingDeliveryNoteLine", "VatRate", "decimal(12,6) not null");
            db.AlterColumnType("IncomingDeliveryNoteLine", "SurchargeRate", "decimal(12,6) not null");
            db.AlterColumnType("IncomingNoteDraftLine", "VatRate", "decimal(12,6) not null");
            db.AlterColumnType("IncomingNoteDraftLine", "SurchargeRate", "decimal(12,6) not null");
            // Purchase invoice
            ChangeTaxNColumnsInPurchaseTable("PurchaseInvoice");
            ChangeTaxColumnsInTaxAdjustmentTable("PurchaseInvoiceTaxAdjustment");
        }
    }
}
