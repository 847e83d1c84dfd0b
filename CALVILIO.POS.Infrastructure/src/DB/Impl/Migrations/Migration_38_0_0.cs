/*
 * Adds a non-null bit column ShowInKitchenDisplays to PreparationType, with existing rows set to
 * true. It then reworks every RdlTemplate header and footer so that each Textbox's Style element
 * moves onto its single TextRun. Rows are read in full first, converted through TemplateContent
 * and written back by PrintTemplateId, following the same read-then-update pattern as
 * Migration_35_0_0. The conversion expects the 2008 namespace and the Paragraphs and TextRun
 * layout that Migration_35_0_0 produces.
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
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations
{
    public class Migration_38_0_0 : Migration
    {
        /// <summary>
        /// Only the new PreparationType column is checked. The template rewrite runs in the same
        /// Up, so it is not checked separately.
        /// </summary>
        protected override bool HasBeenApplied(IDBContext db) => db.ExistsColumn(nameof(PreparationType), nameof(PreparationType.ShowInKitchenDisplays));

        protected override void Up(IDBContext db)
        {
            AddShowInKitchenDisplaysInPreparationType(db);
            UpgradeRdlTemplatesTextBoxStyles(db);
        }

        private void AddShowInKitchenDisplaysInPreparationType(IDBContext db)
        {
            db.AddNotNullColumn(nameof(PreparationType), nameof(PreparationType.ShowInKitchenDisplays), "bit", true);
        }

        private void UpgradeRdlTemplatesTextBoxStyles(IDBContext db)
        {
            var contents = new List<TemplateContent>();

            db.ExecuteReader(
                "select PrintTemplateId, HeaderContent, FooterContent from RdlTemplate",
                reader => contents.Add(new TemplateContent() { Id = reader.GetInt32(0), Header = reader.GetString(1), Footer = reader.GetString(2) })
                );

            foreach (var content in contents)
            {
                content.Update();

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
                // No namespace replacement is done here, so templates must already use the 2008
                // namespace for any element to match.
                XNamespace ns = "http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition";

                // Same ampersand escaping as in Migration_35_0_0; entities already escaped there
                // are left as they are.
                var document = XDocument.Parse(Regex.Replace(xml, "&(?!(?:amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", "&amp;"));

                foreach (var textbox in document.Descendants(ns + "Textbox"))
                {
                    // ToArray takes a snapshot, so removing elements on the next line does not
                    // disturb the enumeration.
                    var texboxStyles = textbox.Descendants(ns + "Style").ToArray();

                    // Style elements for which IsEmpty is true are removed first, so the next
                    // Single sees only the remaining one. If none remains, or two or more remain,
                    // Single throws.
                    texboxStyles.Where(x => x.IsEmpty).Each(x => x.Remove());

                    var textboxStyle = textbox.Descendants(ns + "Style").Single();
                    // Each Single requires exactly one Paragraphs, Paragraph, TextRuns and TextRun
                    // under the Textbox, which is the nesting Migration_35_0_0 builds.
                    var textRun = textbox.Descendants(ns + "Paragraphs").Single().Descendants(ns + "Paragraph").Single().Descendants(ns + "TextRuns").Single().Descendants(ns + "TextRun").Single();

                    // LINQ to XML copies an element that already has a parent when it is added
                    // elsewhere, so the original Style is still in place until the next line
                    // removes it.
                    textRun.Add(textboxStyle);

                    textboxStyle.Remove();
                }

                return document.ToXmlString();
            }
        }
    }
}
