using System;
using System.Data;
using NHibernate;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// The unit of work that owns a session. Only one transaction of its own is open at a time; a
    /// transaction begun while another is open takes part in it.
    /// </summary>
    internal sealed class NHibernateUnitOfWork : IUnitOfWork
    {
        private NHibernateTransaction transaction;

        public NHibernateUnitOfWork(ISession session, NHibernateUnitOfWork previous)
        {
            Session = session;
            Previous = previous;
        }

        public ISession Session { get; }

        public NHibernateUnitOfWork Previous { get; }

        public IGenericTransaction BeginTransaction()
        {
            return BeginTransaction(null);
        }

        public IGenericTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction((IsolationLevel?)isolationLevel);
        }

        private IGenericTransaction BeginTransaction(IsolationLevel? isolationLevel)
        {
            if (transaction != null && !transaction.IsFinished)
            {
                return new JoinedTransaction(transaction);
            }

            transaction = new NHibernateTransaction(isolationLevel.HasValue
                ? Session.BeginTransaction(isolationLevel.Value)
                : Session.BeginTransaction());
            return transaction;
        }

        public void Flush()
        {
            Session.Flush();
        }

        /// <summary>
        /// Rolls back the transaction left open, closes the session and ends the unit of work.
        /// </summary>
        public void Dispose()
        {
            try
            {
                transaction?.Dispose();
                Session.Dispose();
            }
            finally
            {
                UnitOfWork.End(this);
            }
        }
    }
}
