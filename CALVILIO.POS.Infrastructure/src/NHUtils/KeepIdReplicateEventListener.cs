using NHibernate.Engine;
using NHibernate.Event;
using NHibernate.Event.Default;
using NHibernate.Persister.Entity;

namespace CALVILIO.POS.Infrastructure.NHUtils
{
    /// <summary>
    /// Replicate reuses the entity's own id also where the database assigns ids (identity columns),
    /// where NHibernate's listener would insert the entity without it and take the one the database
    /// gives. The insert then carries the id, which EnableIdentityInsertIfRequiredListener lets the
    /// identity column take.
    /// </summary>
    public class KeepIdReplicateEventListener : DefaultReplicateEventListener
    {
        protected override object PerformSaveOrReplicate(object entity, EntityKey key, IEntityPersister persister, bool useIdentityColumn, object anything, IEventSource source, bool requiresImmediateIdAccess)
        {
            if (useIdentityColumn && key == null)
            {
                key = source.GenerateEntityKey(persister.GetIdentifier(entity), persister);
                useIdentityColumn = false;
            }

            return base.PerformSaveOrReplicate(entity, key, persister, useIdentityColumn, anything, source, requiresImmediateIdAccess);
        }
    }
}
