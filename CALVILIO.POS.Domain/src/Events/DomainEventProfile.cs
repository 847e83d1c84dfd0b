/*
 * Event profiles with explicit values, so reordering the members keeps them.
 */
namespace CALVILIO.POS.Domain.Events
{
    public enum DomainEventProfile
    {
        Default=0,
        IntegrationServices=1
    }
}
