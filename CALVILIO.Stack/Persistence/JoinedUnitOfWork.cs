using System.Data;

namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// What Start returns inside a running unit of work: it works on that unit of work and its
    /// Dispose ends nothing.
    /// </summary>
    internal sealed class JoinedUnitOfWork : IUnitOfWork
    {
        private readonly IUnitOfWork joined;

        public JoinedUnitOfWork(IUnitOfWork joined)
        {
            this.joined = joined;
        }

        public IGenericTransaction BeginTransaction()
        {
            return joined.BeginTransaction();
        }

        public IGenericTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            return joined.BeginTransaction(isolationLevel);
        }

        public void Flush()
        {
            joined.Flush();
        }

        public void Dispose()
        {
        }
    }
}
