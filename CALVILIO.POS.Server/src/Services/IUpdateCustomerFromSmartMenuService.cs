/*
 * Produces a BuyerCustomer from either order or invoice parameters, through two separate entry
 * points.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services;

public interface IUpdateCustomerFromSmartMenuService
{
    BuyerCustomer UpdateFromOrder(UpdateCustomerFromOrderParams @params);
    BuyerCustomer UpdateFromInvoice(UpdateCustomerFromInvoiceParams @params);
}
