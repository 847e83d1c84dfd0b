/*
 * Extends the schema in one pass: it adds HubComms.LinkedMachineId, a WebAdmin logo, an index on
 * ticket lines, per-workplace web document series, an additional-series link table and fiscal
 * fields on warehouses. The web document settings move from the WebAdmin row onto every Workplace
 * row. The values are copied before the old WebAdmin keys and columns are dropped. HasBeenApplied
 * tests only for the LinkedMachineId column.
 */
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_443_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn("HubComms", "LinkedMachineId");

        /// <summary>
        /// Steps run in this order, in one transaction. HubComms.LinkedMachineId is added first
        /// and serves as the applied marker.
        /// </summary>
        protected override void Up(IDBContext db)
        {
            AddLinkedMachineToHubComms(db);
            AddLogoToWebAdmin(db);
            AddLineIndexToImproveDeleteTrainingPerfomance(db);
            AddWebAdminSeriesToWorkplace(db);
            AddAdditionalSeriesToWorkplace(db);
            AddFiscalInfoToWarehouse(db);
        }

        private void AddFiscalInfoToWarehouse(IDBContext db)
        {
            // The fiscal columns are NOT NULL with defaults, so existing warehouses get an empty
            // Cif and FiscalName and UseFiscalInfoInDocuments set to false.
            db.AddNotNullColumn(nameof(Warehouse), nameof(Warehouse.Cif), "nvarchar(100)", "");
            db.AddNotNullColumn(nameof(Warehouse), nameof(Warehouse.FiscalName), "nvarchar(100)", "");
            db.AddNotNullColumn(nameof(Warehouse), nameof(Warehouse.UseFiscalInfoInDocuments), "bit", false);
        }

        private void AddAdditionalSeriesToWorkplace(IDBContext db)
        {
            // Link table between workplaces and series; the composite primary key lets a workplace
            // list a given series at most once.
            db.ExecuteNonQuery(@"
CREATE TABLE WorkplaceAdditionalSeries(
	[WorkplaceId] [int] NOT NULL,
	[SerieId] [int] NOT NULL,
PRIMARY KEY ([WorkplaceId], [SerieId]))
");
            // Both keys are added after the table exists and require every row to point to an
            // existing Serie and Workplace.
            db.AddForeignKey("FK_WorkplaceAdditionalSeries_SerieId_Serie", nameof(WorkplaceAdditionalSeries), nameof(WorkplaceAdditionalSeries.SerieId), nameof(Serie));
            db.AddForeignKey("FK_WorkplaceAdditionalSeries_WorkplaceId_Workplace", nameof(WorkplaceAdditionalSeries), nameof(WorkplaceAdditionalSeries.WorkplaceId), nameof(Workplace));
        }

        private void AddWebAdminSeriesToWorkplace(IDBContext db)
        {
            // The series columns are nullable, so workplaces can hold null when WebAdmin has no
            // row or no series set.
            db.AddNullColumn(nameof(Workplace), nameof(Workplace.WebBasicInvoiceSerieId), "int");
            db.AddNullColumn(nameof(Workplace), nameof(Workplace.WebStandardInvoiceSerieId), "int");
            db.AddNullColumn(nameof(Workplace), nameof(Workplace.WebDeliveryNoteSerieId), "int");
            db.AddNullColumn(nameof(Workplace), nameof(Workplace.WebStandardRefundSerieId), "int");
            db.AddNullColumn(nameof(Workplace), nameof(Workplace.WebBasicRefundSerieId), "int");

            // This column is NOT NULL, which is why the copy below wraps its subquery in isnull
            // with 0.
            db.AddNotNullColumn(nameof(Workplace), nameof(Workplace.CanCreateDocumentsInWebAdmin), "bit", false);

            // Every workplace copies the settings from the first WebAdmin row. If WebAdmin is
            // empty, CanCreateDocumentsInWebAdmin falls back to false. The
            // series ids are set to null in that case.
            db.ExecuteNonQuery("update Workplace set CanCreateDocumentsInWebAdmin = isnull((select top 1 CanCreateDocuments from WebAdmin), 0)");
            // The updates have no where clause, so every workplace receives the same WebAdmin
            // value; they must run before the WebAdmin columns are removed further down.
            db.ExecuteNonQuery("update Workplace set WebBasicInvoiceSerieId = (select top 1 BasicInvoiceSerieId from WebAdmin)");
            db.ExecuteNonQuery("update Workplace set WebStandardInvoiceSerieId = (select top 1 StandardInvoiceSerieId from WebAdmin)");
            db.ExecuteNonQuery("update Workplace set WebDeliveryNoteSerieId = (select top 1 DeliveryNoteSerieId from WebAdmin)");
            db.ExecuteNonQuery("update Workplace set WebStandardRefundSerieId = (select top 1 StandardRefundSerieId from WebAdmin)");
            db.ExecuteNonQuery("update Workplace set WebBasicRefundSerieId = (select top 1 BasicRefundSerieId from WebAdmin)");

            // Foreign keys are added only after the copied ids are in place.
            db.AddForeignKey("FK_Workplace_WebBasicInvoiceSerieId_Serie", nameof(Workplace), nameof(Workplace.WebBasicInvoiceSerieId), nameof(Serie));
            db.AddForeignKey("FK_Workplace_WebStandardInvoiceSerieId_Serie", nameof(Workplace), nameof(Workplace.WebStandardInvoiceSerieId), nameof(Serie));
            db.AddForeignKey("FK_Workplace_WebDeliveryNoteSerieId_Serie", nameof(Workplace), nameof(Workplace.WebDeliveryNoteSerieId), nameof(Serie));
            db.AddForeignKey("FK_Workplace_WebStandardRefundSerieId_Serie", nameof(Workplace), nameof(Workplace.WebStandardRefundSerieId), nameof(Serie));
            db.AddForeignKey("FK_Workplace_WebBasicRefundSerieId_Serie", nameof(Workplace), nameof(Workplace.WebBasicRefundSerieId), nameof(Serie));

            // The WebAdmin constraints are dropped before their columns, since a column cannot be
            // removed while a key still references it.
            db.DropConstraint("WebAdmin", "FK_WebAdmin_BasicInvoiceSerieId_Serie");
            db.DropConstraint("WebAdmin", "FK_WebAdmin_StandardInvoiceSerieId_Serie");
            db.DropConstraint("WebAdmin", "FK_WebAdmin_DeliveryNoteSerieId_Serie");
            db.DropConstraint("WebAdmin", "FK_WebAdmin_StandardRefundSerieId_Serie");
            db.DropConstraint("WebAdmin", "FK_WebAdmin_BasicRefundSerieId_Serie");
            // Columns are removed only after their values have been copied into Workplace above;
            // running the removals earlier would lose those settings.
            db.RemoveColumn("WebAdmin", "CanCreateDocuments");
            db.RemoveColumn("WebAdmin", "BasicInvoiceSerieId");
            db.RemoveColumn("WebAdmin", "StandardInvoiceSerieId");
            db.RemoveColumn("WebAdmin", "DeliveryNoteSerieId");
            db.RemoveColumn("WebAdmin", "StandardRefundSerieId");
            db.RemoveColumn("WebAdmin", "BasicRefundSerieId");
        }

        private void AddLineIndexToImproveDeleteTrainingPerfomance(IDBContext db)
        {
            // The index is created only if it is missing, so this step can run again without
            // error.
            if (!db.ExistsIndex("idx_ticketline_ownerid"))
            {
                db.CreateIndex("idx_ticketline_ownerid", "ticketline", "ownerid");
            }
        }

        private void AddLogoToWebAdmin(IDBContext db)
        {
            // The text column defaults to an empty string, so existing WebAdmin rows hold an empty
            // logo rather than null.
            db.AddNotNullColumn(nameof(WebAdmin), nameof(WebAdmin.LogoImageData), "text", string.Empty);
        }

        private void AddLinkedMachineToHubComms(IDBContext db)
        {
            // NOT NULL with an empty-string default, so existing HubComms rows get an empty
            // LinkedMachineId.
            db.AddNotNullColumn(nameof(HubComms), nameof(HubComms.LinkedMachineId), "nvarchar(120)", string.Empty);
        }
    }
}
