/*
 * Migration that adds TicketBAI settings to workplaces, a TicketBAIData table linked from invoices
 * and a self-reference between delivery notes, and turns nullable text columns of Customer and
 * Supplier into NOT NULL. HasBeenApplied treats it as done once TicketBAIData exists.
 * AddTicketBAIData runs before AddTicketBAIToInvoice because that step adds a foreign key to the
 * new table.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations {
    public class Migration_520_0_0: Migration {
        protected override bool HasBeenApplied(IDBContext db) {
            return db.ExistsTable("TicketBAIData");
        }

        protected override void Up(IDBContext db) {
            AddTicketBAIToWorkplace(db);
            AddTicketBAIData(db);
            AddTicketBAIToInvoice(db);
            AddRelatedDeliveryNote(db);
            AddSupplierNotNullColumns(db);
            AddCustomerNotNullColumns(db);
        }

        private void AddCustomerNotNullColumns(IDBContext db) {
            new[] {
                "BusinessName",
                "Cif",
                "Telephone",
                "Email",
                "ContactPerson",
                "CardNumber"
            }.Each(column => {
                // NULLs are replaced with an empty string before the column becomes NOT NULL,
                // since the ALTER would fail on any NULL left behind, so a customer with a NULL
                // Email ends up with ''.
                db.ExecuteNonQuery("update Customer set [{0}] = coalesce([{0}], '')".F(column));
                // Every listed column is set to nvarchar(100), whatever its previous length.
                db.AlterColumnType("Customer", column, "nvarchar(100) not null");
            });

            db.ExecuteNonQuery("update Customer set Notes = coalesce(Notes, '')");
            // Notes gets the same fill-then-alter treatment, but as nvarchar(max).
            db.AlterColumnType("Customer", "Notes", "nvarchar(max) not null");
        }

        private void AddSupplierNotNullColumns(IDBContext db) {
            new[] {
                "BusinessName",
                "Cif",
                "Telephone",
                "Email",
                "Web",
                "ContactPerson",
                "Street",
                "City",
                "Region",
                "ZipCode"
            }.Each(column => {
                // Same fill-then-alter sequence for each supplier column, again ending as
                // nvarchar(100) not null.
                db.ExecuteNonQuery("update Supplier set [{0}] = coalesce([{0}], '')".F(column));
                db.AlterColumnType("Supplier", column, "nvarchar(100) not null");
            });
        }

        private void AddRelatedDeliveryNote(IDBContext db) {
            db.AddNullColumn("DeliveryNote", "RelatedDeliveryNoteId", "int");
            // Self-referencing key, so RelatedDeliveryNoteId may only hold NULL or the id of an
            // existing DeliveryNote row.
            db.AddForeignKey("FK_DeliveryNote_RelatedDeliveryNoteId_DeliveryNote", "DeliveryNote", "RelatedDeliveryNoteId", "DeliveryNote");
        }

        private void AddTicketBAIToInvoice(IDBContext db) {
            db.AddNullColumn("Invoice", "TicketBAIDataId", "int");
            db.AddForeignKey("FK_Invoice_TicketBAIDataId_TicketBAIData", "Invoice", "TicketBAIDataId", "TicketBAIData");
        }

        private void AddTicketBAIData(IDBContext db) {
            // SendError is NOT NULL with no default, so every insert must supply a value, even an
            // empty one.
            db.ExecuteNonQuery(@"
create table [TicketBAIData](
	[Id] [int] IDENTITY(1,1) NOT NULL,
    [FiscalYear] [int] NOT NULL,
	[XmlDetails] [text] NULL,
	[HasBeenSent] [bit] NOT NULL,
	[LastSendDate] [datetime] NULL,
	[SendError] nvarchar(2048) NOT NULL,
PRIMARY KEY ([Id])
)");
        }

        private void AddTicketBAIToWorkplace(IDBContext db) {
            // Existing workplaces start with TicketBAI and its communications off, empty text
            // fields and an empty certificate.
            db.AddNotNullColumn("Workplace", "EnableTicketBAI", "bit", false);
            db.AddNotNullColumn("Workplace", "EnableTicketBAICommunications", "bit", false);
            db.AddNotNullColumn("Workplace", "TicketBAICif", "nvarchar(20)", "");
            db.AddNotNullColumn("Workplace", "TicketBAIFiscalName", "nvarchar(120)", "");
            db.AddNotNullColumn("Workplace", "TicketBAICertFileName", "nvarchar(255)", "");
            db.AddNotNullColumn("Workplace", "TicketBAICertPassword", "nvarchar(20)", "");
            db.AddNotNullColumn("Workplace", "TicketBAICertFileContent", "varbinary(max)", new byte[] {});
            db.AddNotNullColumn("Workplace", "TicketBAICertType", "int", "0");
            db.AddNotNullColumn("Workplace", "TicketBAIFiscalRegion", "int", "0");
            db.AddNotNullColumn("Workplace", "TicketBAIEpigraph", "nvarchar(10)", "");
        }
    }
}
