using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Mailing.Messages;
using CALVILIO.POS.Bus.Sales.BusinessDay.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Sales.Catalogue.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A take-away order as the till takes it, once the workplace has take-away settings that
    /// notify the customer of its states.
    /// </summary>
    public class TakeOutOrderTests : ServerOverHttp
    {
        [Fact]
        public void A_take_away_order_with_notifications_on_is_created_accepted_and_delivered()
        {
            var account = Send<CreateEmailAccountResponse>(new CreateEmailAccountRequest()).Data;
            account.Name = "Tienda";
            account.Address = "tienda@example.com";
            account.Smtp = "127.0.0.1";
            account.Port = 25;
            Send<SaveEmailAccountResponse>(new SaveEmailAccountRequest { Data = account });

            var settings = Send<CreateSmartMenuOrderSettingsResponse>(new CreateSmartMenuOrderSettingsRequest()).Data;
            settings.Name = "Para llevar";
            settings.Type = SmartMenuOrderSettingsType.TakeAway;
            settings.EmailAccount = settings.ExistingEmailAccounts.Single();
            settings.NewOrderLocation = settings.ExistingLocations.First();
            settings.Pos = settings.ExistingPos.First();
            settings.User = settings.ExistingUsers.First();
            settings.PaymentMethod = settings.ExistingPaymentMethods.First();
            settings.PriceList = settings.ExistingPriceLists.First();
            settings.NotifyOnReceived = settings.NotifyOnAccepted = settings.NotifyOnDelivered = true;
            settings.Services = new[]
            {
                new TakeOutServiceDTO
                {
                    Name = "Todo el día", StartTime = DateTime.Today, EndTime = DateTime.Today.AddHours(23).AddMinutes(45), MaxOrdersPerInterval = 10,
                    Monday = true, Tuesday = true, Wednesday = true, Thursday = true, Friday = true, Saturday = true, Sunday = true
                }
            };
            Send<SaveSmartMenuOrderSettingsResponse>(new SaveSmartMenuOrderSettingsRequest { Data = settings });
            var workplace = Send<EditWorkplaceResponse>(new EditWorkplaceRequest { Id = 1 }).Data;
            workplace.SmartMenuPaymentSettings.TakeAwaySettings = workplace.ExistingSmartMenuOrderSettings.Single();
            Send<SaveWorkplaceResponse>(new SaveWorkplaceRequest { Data = workplace });

            var customer = Send<CreateCustomerResponse>(new CreateCustomerRequest()).Data;
            customer.FiscalName = "Ana Pérez";
            customer.Email = "ana@example.com";
            customer.CountryCode = "ES";
            customer.ValidForAllPosGroups = true;
            Send<SaveCustomerResponse>(new SaveCustomerRequest { Data = customer });
            var customerId = int.Parse(Query("select Id from Customer where Email = 'ana@example.com'").Single());

            Send<OpenBusinessDayResponse>(new OpenBusinessDayRequest { BusinessDay = DateTime.Today, InitialAmount = 0 });
            var ticket = Send<StartTakeOutOrderResponse>(new StartTakeOutOrderRequest
            {
                Location = new TicketLocationDTO { SaleCenterId = saleCenterId, SaleCenterName = "Tienda", SaleLocationName = "Mostrador" },
                Params = { Type = SalesOrderType.TakeAway, Customer = new BuyerCustomerDTO { Id = customerId, FiscalName = "Ana Pérez", CountryCode = "ES" }, DeliveryDate = DateTime.Now.AddHours(1) }
            }).Ticket;
            var product = Send<GetSaleableAsMainBySaleFormatIdResponse>(new GetSaleableAsMainBySaleFormatIdRequest { SaleFormatId = saleFormatId, TicketId = ticket.Id }).Product;
            Send<AddTicketLineResponse>(new AddTicketLineRequest
            {
                TicketId = ticket.Id,
                Quantity = 3,
                Product = new SoldProductDTO
                {
                    ProductName = product.Name, Price = product.Price.Value, VatId = product.VatId, VatRate = product.VatRate,
                    PriceListId = product.PriceListId, PreparationTypeId = product.PreparationTypeId, PrintMode = product.PrintMode,
                    SurchargeRate = product.SurchargeRate, SaleFormatId = product.SaleFormatId, SaleFormatName = product.SaleFormatName,
                    SaleFormatRatio = product.SaleFormatRatio
                }
            });
            var orderId = Send<EndTakeOutOrderResponse>(new EndTakeOutOrderRequest
            {
                TicketId = ticket.Id,
                Params = { Type = SalesOrderType.TakeAway, DeliveryDate = DateTime.Now.AddHours(1) }
            }).Sale.DocumentId;
            Send<AcceptSalesOrderResponse>(new AcceptSalesOrderRequest { SalesOrderId = orderId });
            Send<MarkSalesOrderAsDeliveredResponse>(new MarkSalesOrderAsDeliveredRequest { SalesOrderId = orderId });

            Assert.Equal(new[] { (int)SalesOrderType.TakeAway + "|" + (int)DeliveryStatus.Delivered + "|" + customerId },
                Query("select Type, DeliveryStatus, CustomerId from SalesOrder"));
        }
    }
}
