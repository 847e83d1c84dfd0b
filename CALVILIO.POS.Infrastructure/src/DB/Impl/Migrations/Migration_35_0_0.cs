/*
 * Rewrites the header and footer XML of every RdlTemplate row from the 2005 report definition
 * layout to the 2008 one, then creates the kitchen display tables and the display preparation
 * tables with their foreign keys, and adds two non-null bit columns to Ticket. The template
 * upgrade reads all rows into TemplateContent objects, converts each one in memory and writes it
 * back with a parameterized update keyed by PrintTemplateId. Tables are always created before the
 * foreign keys that point at them. HasBeenApplied checks for the KitchenDisplay table, which
 * AddKitchenDisplayTables creates.
 */
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_35_0_0 : Migration
    {
        /// <summary>
        /// KitchenDisplay is created partway through Up, so its existence is what marks the
        /// migration as applied.
        /// </summary>
        protected override bool HasBeenApplied(IDBContext db) => db.ExistsTable("KitchenDisplay");

        protected override void Up(IDBContext db)
        {
            UpgradeRdlTemplatesToReportViewer2012(db);
            AddKitchenDisplayTables(db);
            AddDisplayPreparationTables(db);
            AddPreparationsReadyColumn(db);
            AddHasAnyPreparationColumn(db);
        }

        private void AddDisplayPreparationTables(IDBContext db)
        {
            // DisplayPreparation is created before DisplayPreparationItem because the item table's
            // foreign key points at it.
            db.ExecuteNonQuery(@"
create table DisplayPreparation (
       Id INT IDENTITY NOT NULL,
       TicketId INT not null,
       PosId INT not null,
       UserId INT not null,
       PreparationOrderId INT not null,
       CreatedAt DATETIME not null,
       Status INT not null,
       CompletedAt DATETIME null,
       OrderedItemsRequestedAt DATETIME null,
       primary key (Id)
    )
");

            // Foreign keys are added after the create statement, so the Ticket, Pos, User and
            // PreparationOrder tables must already exist.
            db.AddForeignKey("FK_DisplayPreparation_TicketId_Ticket", nameof(DisplayPreparation), nameof(DisplayPreparation.TicketId), nameof(Ticket));
            db.AddForeignKey("FK_DisplayPreparation_PosId_Pos", nameof(DisplayPreparation), nameof(DisplayPreparation.PosId), nameof(Pos));
            db.AddForeignKey("FK_DisplayPreparation_UserId_User", nameof(DisplayPreparation), nameof(DisplayPreparation.UserId), nameof(User));
            db.AddForeignKey("FK_DisplayPreparation_PreparationOrderId_PreparationOrder", nameof(DisplayPreparation), nameof(DisplayPreparation.PreparationOrderId), nameof(PreparationOrder));

            // DisplayPreparationId and DisplayPreparationItemIndex are nullable, so an item row
            // can be stored without a parent preparation. TicketLineId and SaleFormatId get no
            // foreign key here.
            db.ExecuteNonQuery(@"
 create table DisplayPreparationItem (
       Id INT IDENTITY NOT NULL,
       CreatedAt DATETIME not null,
       CompletedAt DATETIME null,
       TicketLineId INT not null,
       Notes NVARCHAR(255) not null,
       Quantity DECIMAL(8, 3) not null,
       Status INT not null,
       PreparationTypeId INT not null,
	   IsMenuItem bit not null,
       SaleFormatId INT not null,
       SaleFormatName NVARCHAR(120) not null,
       ProductName NVARCHAR(120) not null,
       DisplayPreparationId INT null,
       DisplayPreparationItemIndex INT null,
       primary key (Id)
    )
");

            db.AddForeignKey("FK_DisplayPreparationItem_PreparationTypeId_PreparationType", nameof(DisplayPreparationItem), nameof(DisplayPreparationItem.PreparationTypeId), nameof(PreparationType));
            db.AddForeignKey("FK_DisplayPreparationItem_DisplayPreparationId_DisplayPreparation", nameof(DisplayPreparationItem), nameof(DisplayPreparationItem.DisplayPreparationId), nameof(DisplayPreparation));

            // The composite primary key numbers the addins within each item, so inserting the same
            // AddinIndex twice for one item fails.
            db.ExecuteNonQuery(@"
  create table DisplayPreparationItemAddin (
       DisplayPreparationItemId INT not null,
       SaleFormatId INT not null,
       SaleFormatName NVARCHAR(120) not null,
       ProductName NVARCHAR(120) not null,
       AddinIndex INT not null,
       primary key (DisplayPreparationItemId, AddinIndex)
    )
");
            db.AddForeignKey("FK_DisplayPreparationItemAddin_DisplayPreparationItemId_DisplayPreparationItem", nameof(DisplayPreparationItemAddin), nameof(DisplayPreparationItemAddin.DisplayPreparationItemId), nameof(DisplayPreparationItem));
        }

        private void AddKitchenDisplayTables(IDBContext db)
        {
            // The unique constraint on (Name, DeletionDate) lets a name be reused once the earlier
            // row has a deletion date. SQL Server treats NULLs as equal in a unique constraint, so
            // only one undeleted display can hold a given name.
            db.ExecuteNonQuery(@"
 create table KitchenDisplay (
       Id INT IDENTITY NOT NULL,
       Name NVARCHAR(120) not null,
       DeletionDate DATETIME null,
       Type INT not null,
	   PrinterName  NVARCHAR(80) not null,
       primary key (Id),
      unique (Name, DeletionDate)
    )
");

            // This join table links displays to preparation types in a many-to-many relation, and
            // its composite key rejects a duplicate pair.
            db.ExecuteNonQuery(@"
 create table KitchenDisplayPreparationType (
       KitchenDisplayId INT not null,
       PreparationTypeId INT not null,
       primary key (KitchenDisplayId, PreparationTypeId)
    )
");

            db.AddForeignKey("FK_KitchenDisplayPreparationType_PreparationTypeId_PreparationType", nameof(KitchenDisplayPreparationType), nameof(KitchenDisplayPreparationType.PreparationTypeId), nameof(PreparationType));
            db.AddForeignKey("FK_KitchenDisplayPreparationType_KitchenDisplayId_KitchenDisplay", nameof(KitchenDisplayPreparationType), nameof(KitchenDisplayPreparationType.KitchenDisplayId), nameof(KitchenDisplay));

            // This join table links displays to points of sale in the same way, with a composite
            // key over the two ids.
            db.ExecuteNonQuery(@"
 create table KitchenDisplayPointOfSale (
       KitchenDisplayId INT not null,
       PosId INT not null,
       primary key (KitchenDisplayId, PosId)
    )
");
            db.AddForeignKey("FK_KitchenDisplayPointOfSale_PosId_Pos", nameof(KitchenDisplayPointOfSale), nameof(KitchenDisplayPointOfSale.PosId), nameof(Pos));
            db.AddForeignKey("FK_KitchenDisplayPointOfSale_KitchenDisplayId_KitchenDisplay", nameof(KitchenDisplayPointOfSale), nameof(KitchenDisplayPointOfSale.KitchenDisplayId), nameof(KitchenDisplay));
        }

        private void UpgradeRdlTemplatesToReportViewer2012(IDBContext db)
        {
            // Every row is read into this list before any update is sent, so the reader has
            // finished before the update commands run.
            var contents = new List<TemplateContent>();

            db.ExecuteReader(
                "select PrintTemplateId, HeaderContent, FooterContent from RdlTemplate",
                reader => contents.Add(new TemplateContent() { Id = reader.GetInt32(0), Header = reader.GetString(1), Footer = reader.GetString(2) })
                );

            foreach (var content in contents)
            {
                // Both strings are converted in memory. If parsing or a Single call throws, the
                // migration stops before this row is written.
                content.Update();

                // The statement is parameterized, so the rewritten XML is passed as a value and is
                // not spliced into the SQL.
                db.WithCommand(
                    "update RdlTemplate set HeaderContent = @header, FooterContent = @footer where PrintTemplateId = @id",
                    cmd =>
                    {

                        db.AddParameterWithValue(cmd, "@header", content.Header);
                        db.AddParameterWithValue(cmd, "@footer", content.Footer);
                        db.AddParameterWithValue(cmd, "@id", content.Id);
                        cmd.ExecuteNonQuery();
                    });
            }
        }

        private void AddPreparationsReadyColumn(IDBContext db)
        {
            // Existing tickets get false.
            db.AddNotNullColumn(nameof(Ticket), nameof(Ticket.PreparationsReady), "bit", false);
        }

        private void AddHasAnyPreparationColumn(IDBContext db)
        {
            // Existing tickets get false here too.
            db.AddNotNullColumn(nameof(Ticket), nameof(Ticket.HasAnyPreparation), "bit", false);
        }

        /// <summary>
        /// Holds the id and the header and footer XML of one RdlTemplate row. Update replaces both
        /// strings with their converted form.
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
                // Every element lookup below uses this 2008 namespace, so the textual replacement
                // of the 2005 namespace URI on the next line must happen before parsing, or no
                // element would match.
                XNamespace ns = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";

                // This is a plain string replace, so it also changes the URI wherever it appears
                // in text content.
                xml = xml.Replace("http://schemas.microsoft.com/sqlserver/reporting/2005/01/reportdefinition", "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition");
                // Bare ampersands are escaped so the parse succeeds, while entities that are
                // already escaped are left as they are.
                var document = XDocument.Parse(Regex.Replace(xml, "&(?!(?:amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", "&amp;"));

                // For example, <Textbox><Value>=Fields!X.Value</Value></Textbox> becomes
                // <Textbox><Paragraphs><Paragraph><TextRuns><TextRun><Value>=Fields!X.Value</Value></TextRun></TextRuns></Paragraph></Paragraphs></Textbox>.
                foreach (var textbox in document.Descendants(ns + "Textbox"))
                {
                    // Descendants also finds a Value nested deeper inside the Textbox. Single
                    // throws when there is none or more than one.
                    var value = textbox.Descendants(ns + "Value").Single();

                    // Only the text of the old Value is carried over through value.Value. Any
                    // attributes or child elements it had are dropped.
                    var paragraphs = new XElement(ns + "Paragraphs",
                        new XElement(ns + "Paragraph",
                            new XElement(ns + "TextRuns",
                                new XElement(ns + "TextRun",
                                    new XElement(ns + "Value", value.Value)))));

                    // The new Paragraphs element takes the place of the old Value at the same
                    // depth.
                    value.ReplaceWith(paragraphs);
                }

                foreach (var rectangle in document.Descendants(ns + "Rectangle"))
                {
                    // Each Rectangle must hold exactly one BorderStyle, BorderColor and
                    // BorderWidth, and exactly one Style child, otherwise Single throws.
                    var rectangleStyle = rectangle.Elements(ns + "Style").Single();
                    var style = rectangleStyle.Elements(ns + "BorderStyle").Single();
                    var color = rectangleStyle.Elements(ns + "BorderColor").Single();
                    var width = rectangleStyle.Elements(ns + "BorderWidth").Single();

                    // The three old border elements are merged into one Border element, whose
                    // Color, Style and Width each take the Default entry read through GetValueOf.
                    var border = new XElement(ns + "Border",
                         new XElement(ns + "Color", color.GetValueOf(ns + "Default")),
                         new XElement(ns + "Style", style.GetValueOf(ns + "Default")),
                         new XElement(ns + "Width", width.GetValueOf(ns + "Default"))
                        );

                    // Border is appended to the existing Style element, which keeps its other
                    // children. The three old elements are removed only after their values have
                    // been read.
                    rectangleStyle.Add(border);

                    style.Remove();
                    color.Remove();
                    width.Remove();
                }

                // The serialized document is what gets written back to HeaderContent or
                // FooterContent.
                return document.ToXmlString();
            }
        }
    }
}
