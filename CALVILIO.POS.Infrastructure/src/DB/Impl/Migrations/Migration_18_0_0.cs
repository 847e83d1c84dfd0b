/*
 * Adds appointments, offers with their discount and pack strategies, users and offer references on
 * ticket lines, and a ShowBarcode flag on print templates. Up runs its steps in a fixed order.
 * HasBeenApplied takes the Appointment table, which the first step creates, as proof that the
 * migration ran. The last step rewrites the stored RDL header and footer XML so that each
 * textbox's style sits on its text run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_18_0_0 : Migration
    {
        protected override bool HasBeenApplied(IDBContext db)
        {
            return db.ExistsTable("Appointment");
        }

        protected override void Up(IDBContext db)
        {
            CreateAppointmentTable(db);
            AddShowBarcodeToPrintTemplates(db);
            // OpenerUserId is made NOT NULL before the next step copies it into ticket lines,
            // whose new UserId column is NOT NULL.
            MakeNotNullableOpenerUserIdOnTicketTable(db);
            AddUserIdToTicketLine(db);
            AddOfferTables(db);
            AddAppliedOfferToTicket(db);
            UpgradeRdlTemplatesTextBoxStyles(db);
        }

        private void AddAppliedOfferToTicket(IDBContext db)
        {
            // Both columns are nullable, so a line without an offer keeps NULL. OfferCode has the
            // same NVARCHAR(4) width as Offer.Code.
            db.AddNullColumn("TicketLine", "OfferId", "INT");
            db.AddNullColumn("TicketLine", "OfferCode", "NVARCHAR(4)");
        }

        private void AddOfferTables(IDBContext db)
        {
            // SQL Server treats NULLs as equal in a unique constraint, so unique (DeletionDate,
            // Name) allows only one undeleted offer per name. StrategyType and StrategyId point at
            // a strategy row without a foreign key.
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

            db.ExecuteNonQuery(@"
 create table DiscountStrategy (
       Id INT IDENTITY NOT NULL,
       DiscountRate DECIMAL(12, 4) not null,
	   RequiredQuantity DECIMAL(12, 3) not null,
       primary key (Id)
    )");

            db.ExecuteNonQuery(@"
    create table DiscountStrategyProduct (
        DiscountStrategyId INT not null,
       ProductId INT not null,
       primary key (DiscountStrategyId, ProductId)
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
 create table PackStrategySourceProduct (
        PackStrategyId INT not null,
       ProductId INT not null,
       primary key (PackStrategyId, ProductId)
    )");

            db.ExecuteNonQuery(@"
 create table PackStrategyTargetProduct (
        PackStrategyId INT not null,
       ProductId INT not null,
       primary key (PackStrategyId, ProductId)
    )");

            // Only the join tables get foreign keys, to their strategy tables. The ProductId
            // columns are left without one.
            db.AddForeignKey("FK_DiscountStrategyProduct_DiscountStrategyId_DiscountStrategy", "DiscountStrategyProduct", "DiscountStrategyId", "DiscountStrategy");
            db.AddForeignKey("FK_PackStrategySourceProduct_PackStrategyId_PackStrategy", "PackStrategySourceProduct", "PackStrategyId", "PackStrategy");
            db.AddForeignKey("FK_PackStrategyTargetProduct_PackStrategyId_PackStrategy", "PackStrategyTargetProduct", "PackStrategyId", "PackStrategy");
        }

        private void AddUserIdToTicketLine(IDBContext db)
        {
            // The column is added NOT NULL with 0 as its default value. Each line is then set to
            // its ticket's OpenerUserId.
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

        /// <summary>
        /// CustomerId gets no foreign key, and the customer fields are plain nullable columns. The
        /// opener pair is NOT NULL and the closer pair is nullable, and all four are tied to Pos or
        /// User.
        /// </summary>
        private static void CreateAppointmentTable(IDBContext db)
        {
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
       primary key (Id)
    )
"            );

            db.AddForeignKey("FK_Appointment_CloserPosId_Pos", "Appointment", "CloserPosId", "Pos");
            db.AddForeignKey("FK_Appointment_CloserUserId_User", "Appointment", "CloserUserId", "User");
            db.AddForeignKey("FK_Appointment_OpenerPosId_Pos", "Appointment", "OpenerPosId", "Pos");
            db.AddForeignKey("FK_Appointment_OpenerUserId_User", "Appointment", "OpenerUserId", "User");
        }


        private void UpgradeRdlTemplatesTextBoxStyles(IDBContext db)
        {
            // All rows are read into memory first, so no update runs while the reader is still
            // being consumed. GetString needs both contents to be non-null. Each row is then
            // rewritten and saved by PrintTemplateId.
            var contents = new List<TemplateContent>();

            db.ExecuteReader("select PrintTemplateId, HeaderContent, FooterContent from RdlTemplate", reader => 
				contents.Add(new TemplateContent
				{
					Id = reader.GetInt32(0),
					Header = reader.GetString(1),
					Footer = reader.GetString(2)
				}));

			foreach(var content in contents)
			{
				content.Update();

				db.WithCommand("update RdlTemplate set HeaderContent = @header, FooterContent = @footer where PrintTemplateId = @id", cmd => {
					db.AddParameterWithValue(cmd, "@header", content.Header);
					db.AddParameterWithValue(cmd, "@footer", content.Footer);
					db.AddParameterWithValue(cmd, "@id", content.Id);

					cmd.ExecuteNonQuery();
				});
			}
        }

        /// <summary>
        /// Holds one RdlTemplate row between the read and the update. Update replaces Header and
        /// Footer in place with their rewritten XML.
        /// </summary>
        public class TemplateContent
        {
            public int Id { get; set; }
            public string Header { get; set; }
            public string Footer { get; set; }

            public void Update()
            {
                Header = Update(Header);
                Footer = Update(Footer);
            }

            private string Update(string xml)
            {
                // Only elements in the 2008 report definition namespace are matched. Elements in
                // any other namespace are left untouched.
                var ns = (XNamespace)"http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";

                // Bare ampersands are escaped so the stored text parses as XML; an already escaped
                // entity such as "&amp;" is kept as it is.
                var document = XDocument.Parse(Regex.Replace(xml, "&(?!(?:amp|lt|gt|quot|apos|#[0-9]+|#x[0-9A-Fa-f]+);)", "&amp;"));

                // Each Textbox must end up with exactly one non-empty Style and one
                // Paragraphs/Paragraph/TextRuns/TextRun chain, or Single throws and the migration
                // stops. Empty styles are removed from a ToArray copy, so the tree is not changed
                // during enumeration. For example, a Textbox with <Style/> and
                // <Style><FontSize/></Style> keeps only the second one, which then moves.
                foreach (var textBox in document.Descendants(ns + "Textbox"))
                {
                    //Elimina los estilos vacíos
                    textBox.Descendants(ns + "Style").ToArray().Where(x => x.IsEmpty).Each(x => x.Remove());

                    //Mueve los estilos a la propiedad TextRun
                    var style = textBox.Descendants(ns + "Style").Single();
                    var textRun = textBox.Descendants(ns + "Paragraphs").Single().Descendants(ns + "Paragraph").Single().Descendants(ns + "TextRuns").Single().Descendants(ns + "TextRun").Single();

                    // Adding an element that already has a parent adds a copy, so the original is
                    // removed next. Together these two lines move the style under the TextRun.
                    textRun.Add(style);
                    style.Remove();
                }

                return document.ToXmlString();
            }
        }
    }
}
