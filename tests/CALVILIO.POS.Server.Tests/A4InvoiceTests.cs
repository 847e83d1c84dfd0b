/*
 * Tests the server's previews of a closed sale when the till's simplified invoices use an RDL
 * template. Each test first closes a sale of two apples through the base class's helper. It then,
 * in its own committed transaction, points the till named "Caja" at the default RDL template,
 * changed or as it is. Finally it asks the bus for the sale's document preview. The single preview
 * holds the rendered PDF as base64, and the tests match its text operators directly in the bytes.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A till whose simplified invoices print with the default RDL template previewing a closed
    /// sale's invoice on the A4 body that the template names.
    /// </summary>
    public class A4InvoiceTests : ServerOverHttp
    {
        [Fact]
        public void A_closed_sale_previews_on_the_a4_body_with_its_product_and_amount()
        {
            var ticket = SellTwoApplesAndClose();
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                // Single throws unless exactly one till and one template carry these names, so the
                // seeded data must hold both.
                session.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().BasicInvoiceOptions =
                    new DocumentOptions { PrinterName = "Caja", PrintTemplate = session.QueryOver<RdlTemplate>().List().Single(x => x.Name == "Plantilla RDL predeterminada") };
                // Committed before the request, so that the server reads the new options when it
                // renders.
                tx.Commit();
            }

            // Assert.Single both checks that there is exactly one preview and returns it.
            var preview = Assert.Single(Send<GetDocumentPreviewResponse>(new GetDocumentPreviewRequest { TicketGlobalId = ticket.GlobalId }).Previews);

            // The preview is the rendered PDF, whose text is written uncompressed, one byte a character.
            var pdf = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(Assert.Single(preview.RdlBase64Images)));
            // Its table of the document lines: the quantity, the product's name and the line's amount.
            Assert.Matches(@"\(2\.000 \| Manzana \| .?3\.00\) Tj", pdf);
        }

        [Fact]
        public void A_header_box_holding_a_text_previews_that_text_once()
        {
            var ticket = SellTwoApplesAndClose();
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                var template = session.QueryOver<RdlTemplate>().List().Single(x => x.Name == "Plantilla RDL predeterminada");
                // A page header whose only item is a rectangle that holds a text box, so the text
                // is nested one level inside another report item.
                template.Header = new RdlSection { Content = "<Document xmlns='http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition'><PageHeader><Height>20pt</Height><ReportItems>" +
                    "<Rectangle Name='HeaderBox'><Top>0pt</Top><Height>20pt</Height><ReportItems><Textbox Name='HeaderText'><Top>2pt</Top><Paragraphs><Paragraph><TextRuns><TextRun><Value>Casa Ana</Value></TextRun></TextRuns></Paragraph></Paragraphs></Textbox></ReportItems></Rectangle>" +
                    "</ReportItems></PageHeader><EmbeddedImages/></Document>" };
                session.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().BasicInvoiceOptions = new DocumentOptions { PrinterName = "Caja", PrintTemplate = template };
                tx.Commit();
            }

            var preview = Assert.Single(Send<GetDocumentPreviewResponse>(new GetDocumentPreviewRequest { TicketGlobalId = ticket.GlobalId }).Previews);

            var pdf = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(Assert.Single(preview.RdlBase64Images)));
            // Exactly one match is required, so the nested text must be drawn once and not again
            // for its enclosing box.
            Assert.Single(Regex.Matches(pdf, @"\(Casa Ana\) Tj").Cast<Match>());
        }
    }
}
