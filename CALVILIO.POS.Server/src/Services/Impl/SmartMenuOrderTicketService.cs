/*
 * Turns an incoming SmartMenu order into a saved POS ticket. CreateTicket first creates or updates
 * the takeaway or delivery customer and flushes the session. It then maps the order through
 * MapToTicket, saves the ticket and flushes again. MapToTicket resolves the POS, user, price list
 * and sale location from the workplace settings for the order type, then adds the order lines in
 * sequence. After the lines it adds an optional shipping line, the table companions and the global
 * id. A product line that belongs to a menu points at its header by array index, so each header
 * must appear before the lines that reference it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.SmartMenu;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;
using Res = CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Services.Impl;

/// <summary>
/// Stateless service: each call reads what it needs through the injected repositories and
/// providers.
/// </summary>
public class SmartMenuOrderTicketService(
        ISmartMenuLocationCodeProvider locationsProvider,
        IPosRepository posRepository,
        IUserRepository userRepository,
        IPriceListRepository priceListRepository,
        IProductRepository productRepository,
        ISaleFormatRepository saleFormatRepository,
        IWarehouseRepository warehouseRepository,
        IWorkplaceRepository workplaceRepository,
        ICustomerRepository customerRepository,
        IObjectPersister<ServerSettings> settingsStore,
        ITicketFactory ticketFactory,
        ITicketRepository ticketRepository,
        IUpdateCustomerFromSmartMenuService updateCustomerFromSmartMenuService,
        ISaleCenterRepository saleCenterRepository) : ISmartMenuOrderTicketService
{
    public Ticket CreateTicket(SmartMenuOrderDTO order, SenderDTO sender)
    {
        var workplace = workplaceRepository.Get();

        // Only takeaway and delivery orders that carry a customer change anything here; other
        // orders pass straight through.
        CreateOrUpdateCustomerIfNeeded(order, workplace);

        // The customer changes are written before mapping, so the phone-and-email lookup in
        // ApplyCustomerIfNeeded runs against them.
        UnitOfWork.CurrentSession.Flush();

        var ticket = MapToTicket(order);
        ticketRepository.Save(ticket);

        UnitOfWork.CurrentSession.Flush();

        return ticket;
    }

    public Ticket MapToTicket(SmartMenuOrderDTO order)
    {
        // Inside this scope SystemTime reports the order date, so SystemTime.Today() and any time
        // the ticket factory reads follow the order rather than the server clock.
        using (SystemTime.Custom(() => order.Date))
        {
            var workplace = workplaceRepository.Get();
            var settings = workplace.GetSmartMenuOrderSettings(order.Type);
            Check.Ensure(settings != null, "Los pagos en SmartMenu deben estar habilitados");
            // When the order type has no settings, Convert yields nothing and pos becomes null, so
            // the not-found exception below fires.
            var pos = settings.Convert(x => posRepository.FindById(x.PosId))
                              .GetValueOr((PosBase) null);

            if (pos == null)
            {
                throw new DomainException(Localize
                    .Text(Res.Msg.MSG_POS_BY_ID_NOT_FOUND, settings.Convert(x => x.PosId)));
            }

            // Only table orders need an opened day; takeaway and delivery orders on a closed POS
            // take today's date, as chosen in the factory call below.
            if (order.Type == SmartMenuOrderType.Table && !pos.IsDayOpened)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_POS_IS_NOT_OPENED, pos.Name));
            }

            var user = settings.Convert(x => userRepository.FindById(x.UserId))
                               .GetValueOr((User) null);

            if (user == null)
            {
                throw new DomainException(Localize
                    .Text(Res.Msg.MSG_USER_BY_ID_NOT_FOUND, settings.Convert(x => x.UserId)));
            }

            // The price list comes from the order, not from the settings, and is later passed as
            // the user price list for the ticket and the buyer customer.
            var priceList = priceListRepository.FindById(order.PriceListId);

            if (priceList == null)
            {
                throw new DomainException(Localize
                    .Text(Res.Msg.MSG_PRICE_LIST_BY_ID_NOT_FOUND, order.PriceListId));
            }

            var paymentLocation = GetLocation(order, workplace);

            // The business day is the POS's open day when there is one. Otherwise it is the pinned
            // order date, because SystemTime is overridden in this scope.
            var ticket = ticketFactory.CreateFor(
                new TicketLocation(
                    paymentLocation.SaleCenterId,
                    paymentLocation.SaleCenterName,
                    paymentLocation.SaleLocationName,
                    WhenAskForTableCompanions.OnOpenDocument,
                    WhenAskForFriendlyName.OnOpenTicket,
                    false),
                pos,
                user,
                pos.IsDayOpened
                ? pos.GetBusinessDay()
                : SystemTime.Today());

            ticket.UseUserPriceList(priceList);
            ApplyCustomerIfNeeded(settings, order, ticket, priceList);

            // lineIndexToLine maps an order line's array position to its built ticket line.
            // menuToMenuGroups caches menu groups per header sale format id, so repeated menus
            // load their groups once.
            var lineIndexToLine = new Dictionary<int, TicketLine>();
            var menuToMenuGroups = new Dictionary<int, IEnumerable<MenuGroup>>();
            order.Lines.Each(orderLine =>
            {
                var line = BuildLine(orderLine, ticket, priceList, menuToMenuGroups, lineIndexToLine);

                // Groups are cached only after the header line is built, so the product lines that
                // follow it can look them up.
                if (line.Type == SoldProductType.MenuHeader && !menuToMenuGroups.ContainsKey(line.Product.SaleFormatId))
                {
                    menuToMenuGroups.Add(line.Product.SaleFormatId, GetMenuGroups(line));
                }

                // The key is the line's position in order.Lines, which is the value product lines
                // send as OwnerIndex.
                lineIndexToLine.Add(Array.IndexOf(order.Lines, orderLine), line);
            });

            AddShippingLineIfNeeded(ticket, order.DeliveryAreaId, settings);

            var saleCenter = saleCenterRepository.FindById(ticket.Location.SaleCenterId);

            // The minimum amount per companion is taken from the sale center of the resolved
            // payment location.
            ticket.SetTableCompanions(order.TableCompanions, Maybe<SoldProduct>.Empty, ticket.OpenerUser, ticket.OpenerPos, default,
                                      saleCenter.MinTableCompanionAmount);

            ticket.SetGlobalIdFromIntegrationServices(order.GlobalId.ToString());

            return ticket;
        }
    }

    private TicketLine BuildLine(
        SmartMenuOrderLineDTO orderLine,
        Ticket ticket,
        PriceList priceList,
        Dictionary<int, IEnumerable<MenuGroup>> menuGroups,
        Dictionary<int, TicketLine> lineIndexToLine)
    {
        // Any line that is not a product line is handled as a menu line.
        if (!orderLine.Is<SmartMenuProductOrderLineDTO>())
        {
            return AddMenuLine(ticket, orderLine.As<SmartMenuMenuOrderLineDTO>(), priceList);
        }

        // An owned product line takes its header from lineIndexToLine. An OwnerIndex pointing at a
        // line not yet built has no key and throws.
        var ownerLine = orderLine.Is<SmartMenuProductOrderLineDTO>() && orderLine
                                 .As<SmartMenuProductOrderLineDTO>().OwnerIndex.HasValue
                        ? lineIndexToLine[orderLine.As<SmartMenuProductOrderLineDTO>().OwnerIndex.Value]
                        : null;

        // Owned lines receive the groups cached for their header's sale format; unowned lines
        // receive an empty set and so get no menu group.
        return AddProductLine(ticket, orderLine.As<SmartMenuProductOrderLineDTO>(), priceList, ownerLine,
                              ownerLine == null ? [] : menuGroups[ownerLine.Product.SaleFormatId]);
    }

    private IEnumerable<MenuGroup> GetMenuGroups(TicketLine line)
    {
        // Reloads the header's sale format and reads the groups of its product viewed as a Menu.
        return saleFormatRepository.FindById(line.Product.SaleFormatId).Product.As<Menu>().Groups;
    }

    /// <summary>
    /// Table orders resolve their sale center and location from the scanned location code. Other
    /// types use the NewOrderLocation of their settings. A type with no settings ends in an
    /// InvalidOperationException.
    /// </summary>
    private SmartMenuPaymentLocation GetLocation(SmartMenuOrderDTO source, Workplace workplace)
    {
        if (source.Type == SmartMenuOrderType.Table)
        {
            return locationsProvider.GetLocationFromCode(workplace.GlobalId, source.LocationCode);
        }

        return workplace
               .GetSmartMenuOrderSettings(source.Type)
               .Convert(settings =>
                {
                    var newOrderLocation = settings.As<TakeOutSettings>().NewOrderLocation;

                    return new SmartMenuPaymentLocation
                    {
                        SaleCenterId = newOrderLocation.SaleCenterId,
                        SaleCenterName = newOrderLocation.SaleCenterName,
                        SaleLocationName = newOrderLocation.SaleLocationName,
                    };
                })
               .GetValueOrCreateWith(() => throw new InvalidOperationException("Ha llegado un pedido de tipo {0} a un local que no soporta pedidos de ese tipo"
                                                                                   .F(source.Type)));
    }

    /// <summary>
    /// Runs only for delivery settings. The area id must match exactly one configured area, because
    /// Single throws on none or several. A zero shipping cost adds nothing.
    /// </summary>
    private void AddShippingLineIfNeeded(Ticket ticket, int? deliveryAreaId, Maybe<SmartMenuOrderSettings> settings)
    {
        settings.Apply(s =>
        {
            if (s.Type != SmartMenuOrderSettingsType.Delivery)
            {
                return;
            }

            Check.Require(deliveryAreaId.HasValue, "Todo pedido de Delivery debe tener un area de reparto asignada");

            var deliveryArea = s.As<DeliverySettings>().Areas.Single(x => x.Id == deliveryAreaId);

            if (deliveryArea.ShippingCost == decimal.Zero)
            {
                return;
            }

            var warehouseId = warehouseRepository.FindByPosAndSaleCenter(ticket.OpenerPos.Id, ticket.SaleCenterId).Id;
            // GetSaleFormat applies the same existence and lot checks as ordinary lines to the
            // shipping sale format.
            var saleFormat = GetSaleFormat(deliveryArea.ShippingSaleFormatId);

            // The shipping line is priced at the area's ShippingCost, not from the price list, and
            // is added with quantity 1.
            var soldProduct = SoldProduct.Standard(
                saleFormat.Id,
                saleFormat.Name,
                saleFormat.Ratio,
                saleFormat.Product.Name,
                deliveryArea.ShippingCost,
                saleFormat.Product.Vat.Id,
                saleFormat.Product.Vat.VatRate,
                saleFormat.Product.Vat.SurchargeRate,
                saleFormat.Product.PreparationOptions,
                ticket.PriceList.Id,
                saleFormat.Product.PrintMode,
                SoldLot.Null,
                Size.Null,
                Color.Null);

            ticket.AddLine(ticket.OpenerUser.Id, warehouseId, soldProduct, 1m);
        });
    }

    /// <summary>
    /// Table orders take the customer configured in TableOrderSettings. Other types look the
    /// customer up by phone and email. If no customer is found, the ticket keeps no buyer.
    /// </summary>
    private void ApplyCustomerIfNeeded(
        Maybe<SmartMenuOrderSettings> settings,
        SmartMenuOrderDTO source,
        Ticket ticket,
        PriceList priceList)
    {
        // Takeaway and delivery orders must carry customer data, since the lookup dereferences
        // source.Customer.
        Check.Require(source.Type == SmartMenuOrderType.Table || source.Customer != null,
                      "Un pedido de TakeOut siempre tiene que tener un cliente asignado");
        settings.Apply(s =>
        {
            var customer = source.Type == SmartMenuOrderType.Table
                           ? customerRepository.FindById((s as TableOrderSettings).CustomerId)
                           : customerRepository.FindByPhoneAndEmail(
                               source.Customer.Phone, source.Customer.Email).ToMaybe();

            // Built for every type. It replaces the customer's stored address only when IsEmpty
            // reports at least one filled field.
            var deliveryAddress = new Address(
                source.DeliveryAddress.Street,
                source.DeliveryAddress.City,
                source.DeliveryAddress.Region,
                source.DeliveryAddress.ZipCode);

            // The customer's own price list and the order price list are both passed to the
            // ticket.
            customer.Apply(x => ticket.SetBuyerCustomer(
                               new BuyerCustomer(
                                   x.Id,
                                   x.Cif,
                                   x.FiscalName,
                                   x.BusinessName,
                                   x.DiscountRate,
                                   x.ApplySurcharge,
                                   x.CountryCode,
                                   IsEmpty(deliveryAddress) ? x.Address : deliveryAddress),
                               x.PriceList,
                               priceList,
                               true,
                               true));
        });
    }

    /// <summary>
    /// True only when all four parts are null or empty. An address holding only a ZipCode counts as
    /// non-empty, so that partial address replaces the customer's stored one.
    /// </summary>
    private static bool IsEmpty(Address address)
    {
        return string.IsNullOrEmpty(address.City) &&
               string.IsNullOrEmpty(address.Region) &&
               string.IsNullOrEmpty(address.Street) &&
               string.IsNullOrEmpty(address.ZipCode);
    }

    /// <summary>
    /// Adds one product line with its add-ins. Roles drive the price lookup: an owned line is a
    /// MenuItem, otherwise Main. Its add-ins are MenuItem inside a menu and Addin outside one.
    /// </summary>
    private TicketLine AddProductLine(
        Ticket ticket,
        SmartMenuProductOrderLineDTO line,
        PriceList priceList,
        TicketLine ownerLine,
        IEnumerable<MenuGroup> menuGroups)
    {
        var warehouseId = warehouseRepository.FindByPosAndSaleCenter(ticket.OpenerPos.Id, ticket.SaleCenterId).Id;

        // Groups are matched by exact name equality. With no match, menuGroup is null, and the
        // Check.Require in BuildSoldProductFromSaleFormat rejects owned lines.
        var menuGroup = menuGroups?.FirstOrDefault(g => g.Name.Equals(line.GroupName));

        var ticketItem = BuildSoldProductFromSaleFormat(
            line.SaleFormatId,
            priceList,
            line.OwnerIndex.HasValue ? SaleFormatRole.MenuItem : SaleFormatRole.Main,
            menuGroup);

        var addins = line.AddinSaleFormatIds.Select(
            saleFormatId => BuildSoldProductFromSaleFormat(
                                      saleFormatId,
                                      priceList,
                                      line.OwnerIndex.HasValue ? SaleFormatRole.MenuItem : SaleFormatRole.Addin,
                                      menuGroup))
                         .ToArray();

        // Notes are joined with CRLF; with no notes the result is an empty string.
        var notes = string.Join("\r\n", line.Notes);

        return ticket.AddLine(
            ticket.OpenerUser.Id,
            warehouseId,
            ticketItem,
            addins,
            line.Quantity,
            ownerLine,
            notes,
            true,
            string.Empty,
            [],
            null);
    }

    /// <summary>
    /// Menu header lines are added without add-ins and without an owner; their menu items arrive as
    /// separate owned product lines.
    /// </summary>
    private TicketLine AddMenuLine(Ticket ticket, SmartMenuMenuOrderLineDTO line, PriceList priceList)
    {
        var warehouseId = warehouseRepository.FindByPosAndSaleCenter(ticket.OpenerPos.Id, ticket.SaleCenterId).Id;
        var ticketItem = BuildSoldProductFromMenu(line.MenuId, priceList);

        return ticket.AddLine(ticket.OpenerUser.Id, warehouseId, ticketItem, [], line.Quantity, null, string.Empty, true, string.Empty, [], null);
    }

    private SoldProduct BuildSoldProductFromSaleFormat(int saleFormatId, PriceList priceList, SaleFormatRole role, MenuGroup menuGroup)
    {
        // A menu item must belong to a group. Other roles may have a null group.
        Check.Require(role != SaleFormatRole.MenuItem || menuGroup != null, "Cualquier línea de menú debería estar en un menuGroup");
        var saleFormat = GetSaleFormat(saleFormatId);
        // With a group, the product's preparation type is kept but the preparation order comes
        // from the group.
        var options = menuGroup != null ? new PreparationOptions(saleFormat.Product.PreparationOptions.Type, menuGroup.PreparationOrder) : saleFormat.Product.PreparationOptions;

        // Menu items are priced at the MenuItem role and tagged with the group name. Other roles
        // use the Standard constructor with the role's own price.
        return role == SaleFormatRole.MenuItem
               ? SoldProduct.MenuItem(
                   saleFormat.Id,
                   saleFormat.Name,
                   saleFormat.Ratio,
                   saleFormat.Product.Name,
                   priceList.GetPrice(saleFormat.Id, SaleFormatRole.MenuItem),
                   saleFormat.Product.Vat.Id,
                   saleFormat.Product.Vat.VatRate,
                   saleFormat.Product.Vat.SurchargeRate,
                   options,
                   priceList.Id,
                   saleFormat.Product.PrintMode,
                   menuGroup?.Name ?? string.Empty,
                   SoldLot.Null,
                   Size.Null,
                   Color.Null)
               : SoldProduct.Standard(
                   saleFormat.Id,
                   saleFormat.Name,
                   saleFormat.Ratio,
                   saleFormat.Product.Name,
                   priceList.GetPrice(saleFormat.Id, role),
                   saleFormat.Product.Vat.Id,
                   saleFormat.Product.Vat.VatRate,
                   saleFormat.Product.Vat.SurchargeRate,
                   options,
                   priceList.Id,
                   saleFormat.Product.PrintMode,
                   SoldLot.Null,
                   Size.Null,
                   Color.Null);
    }

    /// <summary>
    /// Throws a domain error when the sale format is missing. It also rejects products with lot
    /// control on sale, since every sold product built here carries SoldLot.Null.
    /// </summary>
    private SaleFormat GetSaleFormat(int saleFormatId)
    {
        var saleFormat = saleFormatRepository.FindById(saleFormatId);

        if (saleFormat == null)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_SALEFORMAT_BY_ID_NOT_EXIST, saleFormatId));
        }

        if (saleFormat.Product.As<Product>().HasLotControlOnSale)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_ORDER_PRODUCT_WIT_LOT_ON_SALE, saleFormat.Name));
        }

        return saleFormat;
    }

    /// <summary>
    /// A menu header is built from the menu's single base sale format; Single throws when there is
    /// none or more than one. It is priced at the Main role.
    /// </summary>
    private SoldProduct BuildSoldProductFromMenu(int menuId, PriceList priceList)
    {
        var product = productRepository.FindMenuById(menuId);

        if (product == null)
        {
            throw new DomainException(Localize.Text(Res.Msg.MSG_PRODUCT_NOT_EXIST, menuId));
        }

        var saleFormat = saleFormatRepository.FindByProduct(product).Single(x => x.IsBase);
        
        return SoldProduct.MenuHeader(
                saleFormat.Id,
                saleFormat.Name,
                saleFormat.Ratio,
                saleFormat.Product.Name,
                priceList.GetPrice(saleFormat.Id, SaleFormatRole.Main),
                saleFormat.Product.Vat.Id,
                saleFormat.Product.Vat.VatRate,
                saleFormat.Product.Vat.SurchargeRate,
                saleFormat.Product.PreparationOptions,
                priceList.Id,
                saleFormat.Product.PrintMode);
    }

    /// <summary>
    /// Only takeaway and delivery orders that have a customer pass the first guard. For those, the
    /// settings for the type are required before the update service receives the order and its
    /// settings.
    /// </summary>
    public void CreateOrUpdateCustomerIfNeeded(SmartMenuOrderDTO order, Workplace workplace)
    {
        if (!order.Type.IsIn(SmartMenuOrderType.TakeAway, SmartMenuOrderType.Delivery) || !order.HasCustomer())
        {
            return;
        }

        var settings = workplace.GetSmartMenuOrderSettings(order.Type);
        Check.Require(settings.HasValue, "Debe estar habilitada la configuración de Delivery o TakeAway");

        settings.Apply(x => updateCustomerFromSmartMenuService.UpdateFromOrder(new UpdateCustomerFromOrderParams(order, x)));
    }
}
