using System.Linq;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// The administration validating an add-in role of a sale format it edits, and a till asking
    /// for the preview of a closed ticket's document, over HTTP to the server's bus.
    /// </summary>
    public class AddinRoleAndDocumentPreviewTests : ServerOverHttp
    {
        [Fact]
        public void An_addin_role_whose_min_exceeds_its_max_or_that_leaves_nothing_to_choose_is_reported()
        {
            var format = new SaleFormatForEditionDTO { Name = { DefaultValue = "Hamburguesa" } };
            var role = new AddinRoleForEditionDTO { Name = { DefaultValue = "Salsas" }, Min = 2, Max = 1, AdditionMode = AddinRoleAdditionMode.ChooseDifferentAddinPerUnit };
            format.AddinRoles = new[] { role };

            var message = Assert.Single(Send<ValidateAddinRoleResponse>(new ValidateAddinRoleRequest { SaleFormat = format, AddinRoleIndex = 0 }).Notification.Messages);
            Assert.Equal("Max", message.PropertyName);
            Assert.Equal("La configuración de roles de complementos no es válida", message.MessageText);

            // One add-in that must be taken exactly once, in the mode that uses the same add-in for all.
            role.Min = 1;
            role.AdditionMode = AddinRoleAdditionMode.UseSameAddinForAll;
            role.Addins = new[] { new SaleFormatInListDTO { Id = saleFormatId, Name = "Manzana" } };

            message = Assert.Single(Send<ValidateAddinRoleResponse>(new ValidateAddinRoleRequest { SaleFormat = format, AddinRoleIndex = 0 }).Notification.Messages);
            Assert.Equal("AdditionMode", message.PropertyName);
            Assert.Equal("El modo de complemento adicional no es válido con un solo complemento como máximo y mínimo", message.MessageText);
        }

        [Fact]
        public void A_sale_format_reports_the_faults_of_each_of_its_addin_roles()
        {
            var format = new SaleFormatForEditionDTO { Name = { DefaultValue = "Hamburguesa" } };
            format.AddinRoles = new[]
            {
                new AddinRoleForEditionDTO { Name = { DefaultValue = "Salsas" }, Min = 0, Max = 1, AdditionMode = AddinRoleAdditionMode.ChooseDifferentAddinPerUnit },
                new AddinRoleForEditionDTO { Name = { DefaultValue = "Bebidas" }, Min = 2, Max = 1, AdditionMode = AddinRoleAdditionMode.ChooseDifferentAddinPerUnit }
            };
            var product = new ProductForEditionDTO { SaleFormats = new[] { format } };

            var messages = Send<ValidateSaleFormatResponse>(new ValidateSaleFormatRequest { Product = product, SaleFormatIndex = 0 }).Notification.Messages;

            // Only the second role is wrong, and its message binds to that role.
            var message = Assert.Single(messages, m => m.PropertyName.StartsWith("AddinRoles"));
            Assert.Equal("AddinRoles[1].Max", message.PropertyName);
            Assert.Equal("La configuración de roles de complementos no es válida", message.MessageText);
        }

        [Fact]
        public void A_closed_ticket_previews_as_its_simplified_invoice()
        {
            var preview = PreviewOfASaleWhoseInvoicesPrintWith<RdlTemplate>();

            // The ticket is frozen, so only its invoice can be previewed: a ticket preview would be refused.
            Assert.Equal(PrintTemplateType.Rdl, preview.TemplateType);
            Assert.NotEmpty(preview.RdlBase64Images);
        }

        [Fact]
        public void A_closed_ticket_previews_as_its_receipt_with_the_escpos_template()
        {
            var preview = PreviewOfASaleWhoseInvoicesPrintWith<EscPosTemplate>();

            // The default template uses the 48-column receipt configuration and always ends with a partial cut.
            Assert.Equal(PrintTemplateType.EscPos, preview.TemplateType);
            Assert.Equal(48, preview.EscPosNumberOfColumns);
            Assert.StartsWith("<cpp10>", preview.EscPosPreview);
            Assert.EndsWith("<pcut/>", preview.EscPosPreview);
            // Its fragments print each line, the total and each payment.
            Assert.Contains("2 Manzana ", preview.EscPosPreview);
            Assert.Contains("TOTAL 3.00\n", preview.EscPosPreview);
            Assert.Contains("Efectivo 10.00\n", preview.EscPosPreview);
        }

        /// <summary>
        /// A sale closed into a simplified invoice, with the till's simplified invoices set to the
        /// template of that kind that ServerCfg --empty makes; its only preview.
        /// </summary>
        private PrintPreviewDTO PreviewOfASaleWhoseInvoicesPrintWith<TTemplate>() where TTemplate : PrintTemplate
        {
            var ticket = SellTwoApplesAndClose();
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                session.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().BasicInvoiceOptions =
                    new DocumentOptions { PrinterName = "Caja", PrintTemplate = session.QueryOver<TTemplate>().List().First() };
                tx.Commit();
            }

            return Assert.Single(Send<GetDocumentPreviewResponse>(new GetDocumentPreviewRequest { TicketGlobalId = ticket.GlobalId }).Previews);
        }
    }
}
