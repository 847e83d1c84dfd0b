/*
 * Treats a SmartMenu order as having a customer only when the customer object exists and its
 * email, name and phone are all non-empty.
 */
using CALVILIO.POS.Bus.Sales.SmartMenu.DTOs;

namespace CALVILIO.POS.Server.Extensions
{
    public static class SmartMenuOrderExtensions
    {
        public static bool HasCustomer(this SmartMenuOrderDTO order)
        {
            return order.Customer != null &&
                   !string.IsNullOrEmpty(order.Customer.Email) &&
                   !string.IsNullOrEmpty(order.Customer.Name) &&
                   !string.IsNullOrEmpty(order.Customer.Phone);
        }
    }
}
