/*
 * Declares a payload-free event that only signals a delivery person's balance changed.
 */
namespace CALVILIO.POS.Domain.Events
{
	public class DeliveryPersonBalanceChangedEvent : DomainEvent
	{
	}
}
