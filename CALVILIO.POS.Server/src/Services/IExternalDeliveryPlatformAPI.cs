/*
 * Assigns or unassigns a delivery person on a sales order, returning success as a bool and an
 * error message as an out string.
 */
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
    public interface IExternalDeliveryPlatformAPI
    {
        bool AssignDeliveryPerson(SalesOrder order, User deliveryPerson, out string errorMessage);

        bool UnassignDeliveryPerson(SalesOrder order, User deliveryPerson, out string errorMessage);
    }
}
