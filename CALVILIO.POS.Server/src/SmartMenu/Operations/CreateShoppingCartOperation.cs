/*
 * Turns an incoming table or delivery order into a POS order, has the bus price it, and caches the
 * result as a shopping cart. GetResult maps the payload through ToSmartMenuOrderDTO, which sends
 * each line through AddLine into one flat list where menu components follow their menu header. It
 * then sends a single GetShoppingCartDataRequest, because the base class allows only one Process
 * call per operation instance. The order is cached together with the returned preview, tip,
 * split-payment and amount data. The order's new GUID, without hyphens, goes back as the ticket
 * id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using Check = CALVILIO.Common.DBC.Check;

namespace CALVILIO.POS.Server.SmartMenu.Operations
{
    [OperationType("createTableOrder")]
    public class CreateShoppingCartOperation : SmartMenuOperation<CreateShoppingCartOperation.RequestPayload, CreateShoppingCartOperation.ResponsePayload>
    {
        public class RequestPayload : IRequestPayload<ResponsePayload>
        {
            public string LocationCode { get; set; }
            public OrderSMDTO Order { get; set; }
        }

        public class ResponsePayload : IResponsePayload
        {
            public string TicketId { get; set; }
        }

        public CreateShoppingCartOperation(IBus bus, IMessageFactory messageFactory, IShoppingCartProvider cache) : base(bus, messageFactory)
        {
            this.cache = cache;
        }

        protected override ResponsePayload GetResult(RequestPayload requestPayload)
        {
            // The order and its freshly generated GlobalId are built once here, then reused for
            // the bus request, the cached cart and the returned ticket id.
            SmartMenuOrderDTO order = ToSmartMenuOrderDTO(requestPayload.Order, requestPayload.LocationCode);

            GetShoppingCartDataResponse response = Process<GetShoppingCartDataRequest, GetShoppingCartDataResponse>(x =>
            {
                x.Order = order;
            });

            //C Generating a shoppingcart to keep alive all data that this ticket
            //C will need until it will be confirmed (pay it or send it to GD) or
            //C expired.
            cache.Add(new ShoppingCart(order, response.Preview, response.CanRegisterTip, response.CanSplitPayments, response.AmountToPay));

            // Format "N" gives 32 hex digits with no hyphens or braces, the same form
            // EmitInvoiceOperation reads back with ParseExact.
            return new ResponsePayload { TicketId = order.GlobalId.ToString("N") };
        }

        SmartMenuOrderDTO ToSmartMenuOrderDTO(OrderSMDTO order, string locationCode)
        {
            List<SmartMenuOrderLineDTO> tableOrderLines = new List<SmartMenuOrderLineDTO>();
            // Lines are appended in payload order; a menu's components are appended right after
            // their header, so each OwnerIndex points back into this same list.
            order.Lines.Each(line => { AddLine(line, tableOrderLines); });

            // A missing delivery address yields an empty AddressDTO rather than null, while
            // geolocation, customer and area id stay null when absent. Enum.Parse is
            // case-sensitive and throws if order.Type names no SmartMenuOrderType member.
            SmartMenuOrderDTO result = new SmartMenuOrderDTO
            {
                GlobalId = Guid.NewGuid(),
                LocationCode = locationCode,
                Date = SystemTime.Now(),
                PriceListId = order.PriceListId,
                DeliveryAddress = order.DeliveryAddress == null ? new AddressDTO() : new AddressDTO
                {
                    City = order.DeliveryAddress.City,
                    Region = order.DeliveryAddress.Region,
                    Street = order.DeliveryAddress.Street,
                    ZipCode = order.DeliveryAddress.ZipCode
                },
                DeliveryAddressLocation = order.DeliveryAddress == null || order.DeliveryAddress.Geolocation == null ? null : new AddressLocationDTO
                {
                    Latitude = order.DeliveryAddress.Geolocation.Latitude,
                    Longitude = order.DeliveryAddress.Geolocation.Longitude
                },
                Notes = order.Notes,
                DeliveryDate = order.DeliveryDate,
                Customer = order.Customer == null ? null : new SmartMenuCustomerDTO
                {
                    Phone = order.Customer.Phone,
                    Email = order.Customer.Email,
                    Name = order.Customer.Name
                },
                Lines = tableOrderLines.ToArray(),
                Type = (SmartMenuOrderType) Enum.Parse(typeof(SmartMenuOrderType), order.Type),
                DeliveryAreaId = order.DeliveryAddress?.AreaId,
                TableCompanions = order.TableCompanions
            };
            return result;
        }

        void AddLine(OrderLineSMDTO line, ICollection<SmartMenuOrderLineDTO> currentLines)
        {
            // Exclusive or: exactly one of SaleFormatId and MenuId must be set, so a line with
            // both or neither fails the precondition.
            Check.Require(line.Product.SaleFormatId.HasValue ^ line.Product.MenuId.HasValue, "La línea o es un producto o un menú");

            if (line.Product.MenuId.HasValue)
            {
                AddMenuLines(line, currentLines);
            }
            else
            {
                AddProduct(line, currentLines);
            }
        }

        void AddProduct(OrderLineSMDTO line, ICollection<SmartMenuOrderLineDTO> currentLines)
        {
            Check.Require(line.Product.SaleFormatId.HasValue, "Una línea de producto debe tener asignado su Id");
            // A plain product must carry no menu groups, so its Items keys must be empty.
            Check.Require(! line.Product.Items.Keys.Any(), "Una línea de producto no puede tener grupos de menú");

            // An empty GroupName and a null OwnerIndex mark a top-level product, as opposed to a
            // menu component.
            currentLines.Add(new SmartMenuProductOrderLineDTO
            {
                AddinSaleFormatIds = line.Product.Addins.Select(x => x.SaleFormatId).ToArray(),
                GroupName = "",
                Notes = line.Product.Notes,
                OwnerIndex = null,
                Quantity = line.Quantity,
                SaleFormatId = line.Product.SaleFormatId.Value
            });
        }

        void AddMenuLines(OrderLineSMDTO line, ICollection<SmartMenuOrderLineDTO> currentLines)
        {
            Check.Require(line.Product.MenuId.HasValue, "Una línea de menú debe tener asignado su Id");
            // The menu header has no notes or addins of its own; those belong to the component
            // lines added below.
            Check.Require(line.Product.Notes.Length == 0, "Una línea de menú no debe llevar notas");
            Check.Require(line.Product.Addins.Length == 0, "Una línea de menú no debe llevar añadidos");

            SmartMenuMenuOrderLineDTO menuLine = new SmartMenuMenuOrderLineDTO
            {
                MenuId = line.Product.MenuId.Value,
                Quantity = line.Quantity
            };

            currentLines.Add(menuLine);
            // The header has just been appended, so this is its position in the list. For example,
            // with two lines already present the header lands at index 2 and every component below
            // gets OwnerIndex 2.
            int menuHeaderIndex = Array.IndexOf(currentLines.ToArray(), menuLine);

            // Items maps each group name to the products chosen in it; each chosen product becomes
            // its own line tagged with that group name.
            line.Product.Items.Each(item =>
            {
                item.Value.Each(i =>
                {
                    // Components repeat the menu's quantity, so ordering 2 menus makes every
                    // component quantity 2. SaleFormatId.Value throws if a component has no id.
                    currentLines.Add(new SmartMenuProductOrderLineDTO
                    {
                        AddinSaleFormatIds = i.Addins.Select(x => x.SaleFormatId).ToArray(),
                        GroupName = item.Key,
                        Notes = i.Notes,
                        OwnerIndex = menuHeaderIndex,
                        Quantity = line.Quantity,
                        SaleFormatId = i.SaleFormatId.Value
                    });
                });
            });
        }

        /// <summary>
        /// Receives the shopping cart built in GetResult.
        /// </summary>
        private readonly IShoppingCartProvider cache;
    }
}
