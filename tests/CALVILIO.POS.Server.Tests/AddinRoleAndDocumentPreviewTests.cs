using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Printing.Messages;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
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
        public void A_closed_ticket_previews_as_its_simplified_invoice()
        {
            Send<OpenBusinessDayResponse>(new OpenBusinessDayRequest { BusinessDay = DateTime.Today, InitialAmount = 0 });
            var ticket = Send<CreateNewTicketForLocationResponse>(new CreateNewTicketForLocationRequest
            {
                Location = { SaleCenterId = saleCenterId, SaleCenterName = "Tienda", SaleLocationName = "Mostrador" }
            }).Ticket;
            var product = Send<GetSaleableAsMainBySaleFormatIdResponse>(new GetSaleableAsMainBySaleFormatIdRequest { SaleFormatId = saleFormatId, TicketId = ticket.Id }).Product;
            Send<AddTicketLineResponse>(new AddTicketLineRequest
            {
                TicketId = ticket.Id,
                Quantity = 2,
                Product = new SoldProductDTO
                {
                    ProductName = product.Name, Price = product.Price.Value, VatId = product.VatId, VatRate = product.VatRate,
                    PriceListId = product.PriceListId, PreparationTypeId = product.PreparationTypeId, PrintMode = product.PrintMode,
                    SurchargeRate = product.SurchargeRate, SaleFormatId = product.SaleFormatId, SaleFormatName = product.SaleFormatName,
                    SaleFormatRatio = product.SaleFormatRatio
                }
            });
            Send<CloseTicketFromPosResponse>(new CloseTicketFromPosRequest
            {
                TicketId = ticket.Id,
                Params = { InvoiceType = DocumentType.BasicInvoice, Payments = new[] { new PaymentDTO { MethodId = 1, IsCash = true, GiveChange = true, Amount = 10m } } }
            });

            // The till prints simplified invoices with the RDL template that ServerCfg --empty makes.
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var session = UnitOfWork.CurrentSession;
                session.QueryOver<Pos>().Where(x => x.Name == "Caja").List().Single().BasicInvoiceOptions =
                    new DocumentOptions { PrinterName = "Caja", PrintTemplate = session.QueryOver<RdlTemplate>().List().First() };
                tx.Commit();
            }

            var previews = Send<GetDocumentPreviewResponse>(new GetDocumentPreviewRequest { TicketGlobalId = ticket.GlobalId }).Previews;

            // The ticket is frozen, so only its invoice can be previewed: a ticket preview would be refused.
            var preview = Assert.Single(previews);
            Assert.Equal(PrintTemplateType.Rdl, preview.TemplateType);
            Assert.NotEmpty(preview.RdlBase64Images);
        }
    }
}
