/*
 * Upgrades the schema in the steps listed in Up: it creates the Appointment table with its foreign
 * keys, adds print-template, payment and ticket-line columns, builds the offer and strategy
 * tables, drops the POS broken-amount column and rewrites stored RDL header and footer XML.
 * HasBeenApplied reports the run as done once Appointment exists. Most steps are single IDBContext
 * calls or raw SQL. The RDL step loads every template row into TemplateContent objects before it
 * writes any back. Each rewritten row is then saved with a parameterized update.
 */
using CALVILIO.Common.Extensions;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_45_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            // The Appointment table is created first, so it marks this migration as applied even
            // if a later step fails.
            return db.ExistsTable("Appointment");
        }

        protected override void Up(IDBContext db)
        {
            CreateAppointmentTable(db);
            AddShowBarcodeToPrintTemplates(db);
            // This fails if any ticket still has a null OpenerUserId.
            MakeNotNullableOpenerUserIdOnTicketTable(db);
            // This runs after OpenerUserId is made NOT NULL, so copying the opener into the NOT
            // NULL UserId column cannot hit a null.
            AddUserIdToTicketLine(db);
            AddOfferTables(db);
            AddAppliedOfferToTicket(db);
            UpgradeRdlTemplatesTextBoxStyles(db);
            RemovePosBrokenAmount(db);
            AddExtraInformationToPayments(db);
            AddShowReferenceToTemplateParams(db);
        }

        private void AddShowReferenceToTemplateParams(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowReference", "bit", false);
        }

        private void AddExtraInformationToPayments(IDBContext db)
        {
            db.AddNotNullColumn("PaymentMethod", "AllowExtraInformation", "bit", false);
            // Existing payments get an empty string, so ExtraInformation is not null on old rows.
            db.AddNotNullColumn("DocumentPayment", "ExtraInformation", "TEXT", "");
        }

        private void RemovePosBrokenAmount(IDBContext db)
        {
            db.RemoveColumn("Pos", "BrokenAmount");
        }

        private void UpgradeRdlTemplatesTextBoxStyles(IDBContext db)
        {
            // All rows are read into memory first, and only then is each one rewritten and saved.
            var contents = new List<TemplateContent>();

            // Both content columns are read with GetString, which throws on a database null, so
            // every row must have header and footer text.
            db.ExecuteReader(@"select PrintTemplateId, HeaderContent, FooterContent from RdlTemplate",
                reader => contents.Add(new TemplateContent { Id = reader.GetInt32(0), Header = reader.GetString(1), Footer = reader.GetString(2) }));

            foreach (var content in contents)
            {
                // Rewrites Header and Footer in place, so the values bound below are the converted
                // XML.
                content.Update();
                // The XML is passed as parameters, so quotes in the template text need no
                // escaping.
                db.WithCommand("update RdlTemplate set HeaderContent = @header, FooterContent = @footer where PrintTemplateId = @id",
                    cmd =>
                    {
                        db.AddParameterWithValue(cmd, "@header", content.Header);
                        db.AddParameterWithValue(cmd, "@footer", content.Footer);
                        db.AddParameterWithValue(cmd, "@id", content.Id);
                        cmd.ExecuteNonQuery();
                    });
            }
        }

        private void AddAppliedOfferToTicket(IDBContext db)
        {
            db.AddNullColumn("TicketLine", "OfferId", "INT");
            // OfferCode has the same NVARCHAR(4) size as Offer.Code.
            db.AddNullColumn("TicketLine", "OfferCode", "NVARCHAR(4)");
        }

        private void AddOfferTables(IDBContext db)
        {
            // The unique key covers DeletionDate with Name, so a deleted offer's name can be
            // reused. StrategyType and StrategyId together refer to a strategy row.
            db.ExecuteNonQuery(@"
 create table Offer (
        Id INT IDENTITY NOT NULL,
       DeletionDate DATETIME null,
       Name NVARCHAR(120) not null,
       Code NVARCHAR(4) not null,
       [From] DATETIME not null,
       [To] DATETIME not null,
       StrategyType NVARCHAR(255) null,
       StrategyId INT null,
       primary key (Id),
      unique (DeletionDate, Name))");
            // Rates keep four decimals and quantities three, the same as in PackStrategy below.
            db.ExecuteNonQuery(@"
 create table DiscountStrategy (
       Id INT IDENTITY NOT NULL,
       DiscountRate DECIMAL(12, 4) not null,
	   RequiredQuantity DECIMAL(12, 3) not null,
       primary key (Id)
    )");

            db.ExecuteNonQuery(@"
    create table DiscountStrategySaleFormat (
        DiscountStrategyId INT not null,
       SaleFormatId INT not null,
       primary key (DiscountStrategyId, SaleFormatId)
    )");

            db.ExecuteNonQuery(@"
 create table PackStrategy (
        Id INT IDENTITY NOT NULL,
       RequiredSourceQuantity DECIMAL(12, 3) not null,
       MaxTargetQuantity DECIMAL(12, 3) not null,
       TargetDiscountRate DECIMAL(12, 4) not null,
       [Type] INT not null,
       primary key (Id)
    )");

            db.ExecuteNonQuery(@"
 create table PackStrategySourceSaleFormat (
        PackStrategyId INT not null,
       SaleFormatId INT not null,
       primary key (PackStrategyId, SaleFormatId)
    )");

            db.ExecuteNonQuery(@"
 create table PackStrategyTargetSaleFormat (
        PackStrategyId INT not null,
       SaleFormatId INT not null,
       primary key (PackStrategyId, SaleFormatId)
    )");

            // Each link table is tied to its own strategy table by its strategy id column.
            db.AddForeignKey("FK_DiscountStrategySaleFormat_DiscountStrategyId_DiscountStrategy", "DiscountStrategySaleFormat", "DiscountStrategyId", "DiscountStrategy");
            db.AddForeignKey("FK_PackStrategySourceSaleFormat_PackStrategyId_PackStrategy", "PackStrategySourceSaleFormat", "PackStrategyId", "PackStrategy");
            db.AddForeignKey("FK_PackStrategyTargetSaleFormat_PackStrategyId_PackStrategy", "PackStrategyTargetSaleFormat", "PackStrategyId", "PackStrategy");
        }

        private void AddUserIdToTicketLine(IDBContext db)
        {
            // The first update fills UserId from the ticket opener. The second then overwrites it
            // with the invoicing user wherever the ticket has been invoiced, so the order of the
            // two matters.
            db.AddNotNullColumn("TicketLine", "UserId", "INT", 0);
            db.ExecuteNonQuery(@"
update TicketLine 
	set UserId = t.OpenerUserId
from
	TicketLine l inner join Ticket t on l.TicketId = t.Id
");
            db.ExecuteNonQuery(@"
update TicketLine 
	set UserId = i.UserId
from 
	Invoice i inner join InvoiceItem ii on ii.InvoiceId = i.Id 
			  inner join TicketLine l on l.TicketId = ii.TicketId
");
        }

        private void MakeNotNullableOpenerUserIdOnTicketTable(IDBContext db)
        {
            db.ExecuteNonQuery("alter table [Ticket] alter column [OpenerUserId] int NOT NULL");
        }

        private void AddShowBarcodeToPrintTemplates(IDBContext db)
        {
            db.AddNotNullColumn("PrintTemplate", "ShowBarcode", "bit", false);
        }

        private static void CreateAppointmentTable(IDBContext db)
        {
            // Customer details are stored on the appointment row next to the optional CustomerId.
            db.ExecuteNonQuery(@"
 create table Appointment (
        Id INT IDENTITY NOT NULL,
       Date DATETIME not null,
       Status INT not null,
       Notes TEXT null,
       CustomerId INT null,
       CustomerCif NVARCHAR(120) null,
       CustomerBusinessName NVARCHAR(120) null,
       CustomerFiscalName NVARCHAR(120) null,
       CustomerDiscountRate DECIMAL(12, 6) null,
       ApplySurcharge BIT null,
       CustomerStreet NVARCHAR(120) null,
       CustomerCity NVARCHAR(120) null,
       CustomerZipCode NVARCHAR(120) null,
       CustomerRegion NVARCHAR(120) null,
       OpenerPosId INT not null,
       OpenerUserId INT not null,
       CloserPosId INT null,
       CloserUserId INT null,
	   Guests INT null,
       primary key (Id)
    )
");

            // The closer columns are nullable, so these keys hold only once an appointment has a
            // closer.
            db.AddForeignKey("FK_Appointment_CloserPosId_Pos", "Appointment", "CloserPosId", "Pos");
            db.AddForeignKey("FK_Appointment_CloserUserId_User", "Appointment", "CloserUserId", "User");
            db.AddForeignKey("FK_Appointment_OpenerPosId_Pos", "Appointment", "OpenerPosId", "Pos");
            db.AddForeignKey("FK_Appointment_OpenerUserId_User", "Appointment", "OpenerUserId", "User");
        }

        /// <summary>
        /// Holds one RdlTemplate row between reading and writing back. Id is the row's
        /// PrintTemplateId.
        /// </summary>
        public class TemplateContent
        {
            public int Id { get; set; }
            public string Header { get; set; }
            public string Footer { get; set; }

            /// <summary>
            /// Moves each textbox's single Style element down onto its single TextRun.
            /// </summary>
            public void Update()
            {
                // Header and footer are parsed and converted as two separate XML documents.
                Header = Update(Header);
                Footer = Update(Footer);
            }

            private string Update(string xml)
            {
                // Only Textbox elements in this report definition namespace are matched. Elements
                // in any other namespace are left as they are.
                XNamespace ns = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";
                // Raw ampersands are escaped so the content parses as XML. An ampersand that
                // already starts an XML entity reference is left as it is.
                var root = XDocument.Parse(Regex.Replace(xml, "&(?!(?:amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", "&amp;"));
                foreach (var element in root.Descendants(ns + "Textbox"))
                {
                    // Empty Style elements are dropped first, so that Single() finds exactly one.
                    // Any other count throws and stops the migration.
                    element.Descendants(ns + "Style").ToArray().Where(x => x.IsEmpty).Each(x => x.Remove());
                    var style = element.Descendants(ns + "Style").Single();

                    // Each level must have exactly one match. A textbox with two paragraphs or two
                    // text runs makes Single throw and stops the migration.
                    element
                        .Descendants(ns + "Paragraphs").Single()
                        .Descendants(ns + "Paragraph").Single()
                        .Descendants(ns + "TextRuns").Single()
                        .Descendants(ns + "TextRun").Single()
                        .Add(style);

                    // Add attaches a copy because the style already has a parent, so the original
                    // is removed here.
                    style.Remove();
                }

                // The whole document, with the moved styles, is serialized back to the string that
                // the caller saves.
                return root.ToXmlString();
            }
        }

    }
}
