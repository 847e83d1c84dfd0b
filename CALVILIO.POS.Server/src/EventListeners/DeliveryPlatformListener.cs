/*
 * Tells an external delivery platform when a sales order's delivery person changes. The old person
 * is unassigned first, then the new one is assigned. Each call is made only when that person is
 * non-null and has UseDeliveryPlatform set. A failed call becomes a DomainException carrying the
 * platform's error message.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.EventListeners
{
    public class DeliveryPlatformListener: IDomainEventListener<SalesOrderDeliveryPersonChangedEvent>
    {
        private readonly IExternalDeliveryPlatformAPI externalDeliveryPlatformAPI;

        public DeliveryPlatformListener(IExternalDeliveryPlatformAPI externalDeliveryPlatformAPI)
        {
            this.externalDeliveryPlatformAPI = externalDeliveryPlatformAPI;
        }

        public void Notify(SalesOrderDeliveryPersonChangedEvent args)
        {
            string errorMsg;
            // If unassigning fails, the exception ends the method before the assign step, so the
            // new person is not assigned on the platform.
            if (args.OldDeliveryPerson != null && args.OldDeliveryPerson.UseDeliveryPlatform && !externalDeliveryPlatformAPI.UnassignDeliveryPerson(args.Order, args.OldDeliveryPerson, out errorMsg))
                throw new DomainException(errorMsg);

            if (args.NewDeliveryPerson != null && args.NewDeliveryPerson.UseDeliveryPlatform && !externalDeliveryPlatformAPI.AssignDeliveryPerson(args.Order, args.NewDeliveryPerson, out errorMsg))
                throw new DomainException(errorMsg);
        }
    }
}
