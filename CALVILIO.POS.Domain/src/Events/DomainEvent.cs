namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Base of the events that the domain raises through DomainEvents; Raise stamps the profile
    /// that was current on the raising thread.
    /// </summary>
    public abstract class DomainEvent
    {
        public DomainEventProfile Profile { get; set; }
    }
}
