using System;
using System.Data;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// One NHibernate session and its transactions. Disposing the unit of work that started the
    /// session rolls back a transaction still open and closes the session.
    /// </summary>
    public interface IUnitOfWork : IDisposable
    {
        IGenericTransaction BeginTransaction();

        IGenericTransaction BeginTransaction(IsolationLevel isolationLevel);

        void Flush();
    }
}
