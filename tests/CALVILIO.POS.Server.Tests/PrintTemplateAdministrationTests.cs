/*
 * Both tests pick the one ESC/POS template from the template list, open its edit form by id,
 * change fields, save the whole form and reopen it by id to compare. The first test also requires
 * the form's configuration to be among those it offers and to stay the same after the save. It
 * also requires the body template shown in the list to be left as it was. The second test requires
 * free-lines text with braces to come back literally.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The administration's receipt templates over HTTP: the default ESC/POS template that ServerCfg
    /// --empty creates, opened, saved with a change and read back.
    /// </summary>
    public class PrintTemplateAdministrationTests : ServerOverHttp
    {
        [Fact]
        public void The_default_templates_are_edited_saved_and_read_back()
        {
            var listed = Send<GetAllPrintTemplatesResponse>(new GetAllPrintTemplatesRequest()).All.Single(x => x.Type == PrintTemplateType.EscPos);
            var template = Send<EditEscPosTemplateResponse>(new EditEscPosTemplateRequest { Id = listed.Id }).Data;
            // The form's current configuration must be one of ExistingConfigurations, the choices
            // the form offers.
            Assert.Contains(template.ExistingConfigurations, x => x.Id == template.Configuration.Id);

            template.Name = "Ticket de la tienda";
            // Asserting the default first makes the later True show that the save changed the
            // value.
            Assert.False(template.ShowTicketNotPaid);
            template.ShowTicketNotPaid = true;
            Send<SaveEscPosTemplateResponse>(new SaveEscPosTemplateRequest { Data = template });

            var saved = Send<EditEscPosTemplateResponse>(new EditEscPosTemplateRequest { Id = listed.Id }).Data;
            Assert.Equal("Ticket de la tienda", saved.Name);
            Assert.True(saved.ShowTicketNotPaid);
            Assert.Equal(template.Configuration.Id, saved.Configuration.Id);
            // The list is read again after the save, and its body template must equal the one
            // listed before any edit, so saving the edit form leaves the body untouched.
            Assert.Equal(listed.BodyTemplate, Send<GetAllPrintTemplatesResponse>(new GetAllPrintTemplatesRequest()).All.Single(x => x.Id == listed.Id).BodyTemplate);
        }

        [Fact]
        public void The_receipt_template_is_saved_with_a_free_lines_text_that_has_braces()
        {
            var listed = Send<GetAllPrintTemplatesResponse>(new GetAllPrintTemplatesRequest()).All.Single(x => x.Type == PrintTemplateType.EscPos);
            var template = Send<EditEscPosTemplateResponse>(new EditEscPosTemplateRequest { Id = listed.Id }).Data;
            template.ShowFreeLinesText = "{Invitación}";
            Send<SaveEscPosTemplateResponse>(new SaveEscPosTemplateRequest { Data = template });

            Assert.Equal("{Invitación}", Send<EditEscPosTemplateResponse>(new EditEscPosTemplateRequest { Id = listed.Id }).Data.ShowFreeLinesText);
        }
    }
}
