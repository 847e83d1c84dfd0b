/*
 * An NHibernate pre-insert listener that lets an explicit id be written into a SQL Server identity
 * column. When the entity's persister expects the database to generate the id but the entity
 * already carries one, it turns IDENTITY_INSERT on for that table before the insert. It then adds
 * a one-shot post-insert listener, owned by the current session, that turns IDENTITY_INSERT off
 * again after the insert and removes itself. The session's listener array is never edited in
 * place: it is copied, changed and reassigned under a static lock.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Event;
using NHibernate.Persister.Entity;
using System.Collections.Generic;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Dialect;

namespace CALVILIO.POS.Infrastructure.NHUtils
{
    public class EnableIdentityInsertIfRequiredListener : IPreInsertEventListener
    {
        /// <summary>
        /// Static so that every instance, and every nested one-shot listener, serialises the same
        /// copy-modify-reassign of the post-insert listener array; without it two concurrent
        /// updates could drop each other's listener.
        /// </summary>
        private static readonly object ListenersLock = new object();
        /// <summary>
        /// Null until the first call, then fixed for the life of this listener instance.
        /// </summary>
        private bool? isSqlServer;
        private bool IsSqlServer(ISession session)
        {
            if (!isSqlServer.HasValue)
            {
                // The check is cached after the first session, based on the connection being SQL
                // Server's (the stand-in's, whatever NHibernate's dialect), which takes the T-SQL below.
                isSqlServer = session.Connection is Microsoft.Data.SqlClient.SqlConnection;
            }

            return isSqlServer.Value;
        }

        public Task<bool> OnPreInsertAsync(PreInsertEvent @event, CancellationToken cancellationToken)
        {
            return Task.FromResult(OnPreInsert(@event));
        }

        public bool OnPreInsert(PreInsertEvent @event)
        {
            var persister = @event.Persister as SingleTableEntityPersister;
            // Acts only when all three hold: the persister maps to a single table, its id is
            // normally produced by the insert (an identity column), and the event already has an
            // id.
            if (IsSqlServer(@event.Session) && persister != null && persister.IsIdentifierAssignedByInsert && @event.Id != null)
            {
                // The table name is used unquoted, so it must be a valid SQL identifier. No flush before
                // the statement: the session is in the middle of one, or of a save.
                @event.Session.CreateSQLQuery(string.Format("SET IDENTITY_INSERT {0} ON", persister.TableName))
                    .SetFlushMode(FlushMode.Manual).ExecuteUpdate();

                lock (ListenersLock)
                {
                    // Copied into a list because the array is replaced as a whole rather than
                    // mutated.
                    var postInsertListeners = new List<IPostInsertEventListener>(
                        @event.Session.Listeners.PostInsertEventListeners);
                    // One-shot listeners of sessions closed before their insert ended are dropped.
                    postInsertListeners.RemoveAll(x => x is DisableIdentityInsertListener listener && listener.OwnerSession.IsClosed);

                    // The owner session is recorded because the listener array may be seen by
                    // other sessions; the nested listener ignores their inserts.
                    postInsertListeners.Add(new DisableIdentityInsertListener(persister.TableName) { OwnerSession = @event.Session });
                    @event.Session.Listeners.PostInsertEventListeners = postInsertListeners.ToArray();
                }
            }
            // False means the insert is not vetoed and proceeds normally.
            return false;
        }
        private class DisableIdentityInsertListener
            : IPostInsertEventListener
        {
            private readonly string tableName;
            internal IEventSource OwnerSession;

            public DisableIdentityInsertListener(string tableName)
            {
                this.tableName = tableName;
            }

            public Task OnPostInsertAsync(PostInsertEvent @event, CancellationToken cancellationToken)
            {
                OnPostInsert(@event);
                return Task.CompletedTask;
            }

            public void OnPostInsert(PostInsertEvent @event)
            {
                // Inserts from any session other than the one that switched IDENTITY_INSERT on are
                // ignored, and the listener stays registered.
                if (!ReferenceEquals(@event.Session, OwnerSession))
                    return;
                // The finally block removes the listener even if the OFF statement throws, so it
                // never fires again.
                try
                {
                    @event.Session.CreateSQLQuery(string.Format("SET IDENTITY_INSERT {0} OFF", tableName))
                        .SetFlushMode(FlushMode.Manual).ExecuteUpdate();
                }
                finally
                {
                    // Now remove this listener.
                    lock (ListenersLock)
                    {
                        var currentPostInsertListeners = @event.Session.Listeners
                            .PostInsertEventListeners
                            .ToList();
                        // Removes this exact instance, leaving other sessions' pending listeners,
                        // even for the same table, in place.
                        currentPostInsertListeners.Remove(this);
                        @event.Session.Listeners.PostInsertEventListeners = currentPostInsertListeners.ToArray();
                    }
                }
            }
        }
    }
}
