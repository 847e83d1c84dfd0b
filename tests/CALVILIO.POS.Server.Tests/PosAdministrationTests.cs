/*
 * Two tests run the till edit round trip through Send. Each lists all tills, picks the one named
 * Caja and opens its edit form by id. It then changes the form, saves the whole form back and
 * opens it again by id to compare. The first test swaps the simplified-invoice template; the
 * second sets a ticket printer name that contains braces.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The administration's till edit over HTTP: the shop's till opened, its simplified-invoice
    /// print template set to the default RDL template, saved and read back.
    /// </summary>
    public class PosAdministrationTests : ServerOverHttp
    {
        [Fact]
        public void The_till_is_saved_with_another_print_template_and_read_back()
        {
            var listed = Send<GetAllPosResponse>(new GetAllPosRequest()).All.Single(x => x.Name == "Caja");
            var till = Send<EditPosResponse>(new EditPosRequest { Id = listed.Id }).Data;
            var rdl = till.ExistingPrintTemplates.First(x => x.Type == PrintTemplateType.Rdl);
            // This precondition gives the later equality its meaning: if the till already used the
            // RDL template, saving it would prove nothing.
            Assert.NotEqual(rdl.Id, till.BasicInvoiceTemplate.Id);

            till.BasicInvoiceTemplate = rdl;
            Send<SavePosResponse>(new SavePosRequest { Data = till });

            var saved = Send<EditPosResponse>(new EditPosRequest { Id = listed.Id }).Data;
            Assert.Equal(rdl.Id, saved.BasicInvoiceTemplate.Id);
            // The ticket template and the name are checked as well, so changing one template must
            // leave the rest of the saved form as it was.
            Assert.Equal(till.TicketTemplate.Id, saved.TicketTemplate.Id);
            Assert.Equal("Caja", saved.Name);
        }

        [Fact]
        public void The_till_is_saved_with_a_ticket_printer_whose_name_has_braces()
        {
            var listed = Send<GetAllPosResponse>(new GetAllPosRequest()).All.Single(x => x.Name == "Caja");
            var till = Send<EditPosResponse>(new EditPosRequest { Id = listed.Id }).Data;
            till.TicketTemplate = till.ExistingPrintTemplates.First(x => x.Type == PrintTemplateType.EscPos);
            // The braces look like a format placeholder, and the read back must give the literal
            // text.
            till.TicketPrinterName = "Barra {1}";
            Send<SavePosResponse>(new SavePosRequest { Data = till });

            Assert.Equal("Barra {1}", Send<EditPosResponse>(new EditPosRequest { Id = listed.Id }).Data.TicketPrinterName);
        }
    }
}
