namespace CALVILIO.Stack.Persistence
{
    /// <summary>
    /// A transaction begun while another of the same unit of work is open. Only the outer one
    /// commits; a Rollback here rolls back the outer one, and a later Commit of it then fails.
    /// </summary>
    internal sealed class JoinedTransaction : IGenericTransaction
    {
        private readonly NHibernateTransaction outer;

        public JoinedTransaction(NHibernateTransaction outer)
        {
            this.outer = outer;
        }

        public void Commit()
        {
        }

        public void Rollback()
        {
            outer.Rollback();
        }

        public void Dispose()
        {
        }
    }
}
