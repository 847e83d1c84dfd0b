using System;
using System.Linq;
using System.Text;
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
                session.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().BasicInvoiceOptions =
                    new DocumentOptions { PrinterName = "Caja", PrintTemplate = session.QueryOver<RdlTemplate>().List().Single(x => x.Name == "Plantilla RDL predeterminada") };
                tx.Commit();
            }

            var preview = Assert.Single(Send<GetDocumentPreviewResponse>(new GetDocumentPreviewRequest { TicketGlobalId = ticket.GlobalId }).Previews);

            // The preview is the rendered PDF, whose text is written uncompressed, one byte a character.
            var pdf = Encoding.GetEncoding("ISO-8859-1").GetString(Convert.FromBase64String(Assert.Single(preview.RdlBase64Images)));
            // Its table of the document lines: the quantity, the product's name and the line's amount.
            Assert.Matches(@"\(2\.000 \| Manzana \| .?3\.00\) Tj", pdf);
        }
    }
}
