using System;
using NHibernate;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// A transaction of the session. Disposed without Commit or Rollback, it rolls back.
    /// </summary>
    internal sealed class NHibernateTransaction : IGenericTransaction
    {
        private readonly ITransaction transaction;
        private bool committed;
        private bool rolledBack;
        private bool disposed;

        public NHibernateTransaction(ITransaction transaction)
        {
            this.transaction = transaction;
        }

        public bool IsFinished
        {
            get { return committed || rolledBack || disposed; }
        }

        public void Commit()
        {
            if (rolledBack)
            {
                throw new InvalidOperationException("No se puede confirmar una transacción que ya se ha deshecho");
            }
            transaction.Commit();
            committed = true;
        }

        public void Rollback()
        {
            if (committed || rolledBack)
            {
                return;
            }
            rolledBack = true;
            transaction.Rollback();
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            try
            {
                // A failed Commit has already rolled back, so IsActive is false then.
                if (!committed && !rolledBack && transaction.IsActive)
                {
                    rolledBack = true;
                    transaction.Rollback();
                }
            }
            finally
            {
                transaction.Dispose();
            }
        }
    }
}
