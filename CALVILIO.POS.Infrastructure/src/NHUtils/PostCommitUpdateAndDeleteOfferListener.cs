/*
 * Stops an offer's strategy from outliving its use. Registered for post-commit update and delete,
 * it deletes the old strategy when an Offer's strategy was replaced, and deletes the strategy when
 * the Offer itself is deleted. The async handlers only call the synchronous ones.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.Stack.Persistence;
using NHibernate.Event;

namespace CALVILIO.POS.Infrastructure.NHUtils;

public class PostCommitUpdateAndDeleteOfferListener : IPostUpdateEventListener, IPostDeleteEventListener
{
    public Task OnPostUpdateAsync(PostUpdateEvent @event, CancellationToken cancellationToken)
    {
        OnPostUpdate(@event);
        return Task.CompletedTask;
    }

    public void OnPostUpdate(PostUpdateEvent @event)
    {
        if (@event.Entity is not Offer)
        {
            return;
        }

        object[]? oldState = @event.OldState;
        object[]? state = @event.State;
        if (oldState == null || state == null)
        {
            return;
        }

        // Single throws unless exactly one state value is an IOfferStrategy.
        object oldStrategy = oldState.Single(x => x is IOfferStrategy);
        object newStrategy = state.Single(x => x is IOfferStrategy);
        // If the strategy is the same by Equals, there is nothing to remove; a replaced one is
        // deleted and flushed at once in the current unit-of-work session.
        if (!Equals(oldStrategy, newStrategy))
        {
            UnitOfWork.CurrentSession.Delete(oldStrategy);
            UnitOfWork.CurrentSession.Flush();
        }
    }

    public Task OnPostDeleteAsync(PostDeleteEvent @event, CancellationToken cancellationToken)
    {
        cancellationToken.ThrowIfCancellationRequested();
        OnPostDelete(@event);
        return Task.CompletedTask;
    }

    public void OnPostDelete(PostDeleteEvent @event)
    {
        if (@event.Entity is not Offer)
        {
            return;
        }

        object? strategy = @event.DeletedState.Single(x => x is IOfferStrategy);
        UnitOfWork.CurrentSession.Delete(strategy);
    }
}
