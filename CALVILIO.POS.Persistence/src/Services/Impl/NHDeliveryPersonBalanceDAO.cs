/*
 * Keeps one running balance per workplace and user in the DeliveryPersonBalance table, using raw
 * SQL on the session from UnitOfWork.CurrentSession, so every statement runs inside whatever unit
 * of work the caller has open. AddBalance counts matching rows first, then either reads the stored
 * balance, adds the amount and writes the sum back, or inserts the amount as a new row.
 */
using NHibernate;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHDeliveryPersonBalanceDAO :
        IDeliveryPersonBalanceDAO
    {
        public decimal GetBalance(int workplaceId, int userId)
        {
            // UniqueResult makes NHibernate throw if the query returns more than one row for the
            // pair.
            var result = UnitOfWork.CurrentSession.CreateSQLQuery(@"
SELECT Balance FROM DeliveryPersonBalance WHERE WorkplaceId = :workplaceId AND UserId = :userId")
                .SetParameter( "workplaceId", workplaceId )
                .SetParameter( "userId", userId )
                .UniqueResult<decimal>();

            return result;
        }

        public void AddBalance(int workplaceId, int userId, decimal balance)
        {
            // Check, read and write run as separate statements. For example, a stored 100 plus a
            // balance of 25 is written back as 125, and a negative amount lowers the balance.
            if( ExistsBalance( workplaceId, userId ) )
            {
                decimal newBalance = GetBalance( workplaceId, userId ) + balance;
                UpdateBalance( workplaceId, userId, newBalance );
            }
            else
            {
                // The first amount added for a workplace and user becomes that pair's balance as
                // given.
                InsertBalance( workplaceId, userId, balance );
            }
        }

        private void InsertBalance(int workplaceId, int userId, decimal balance)
        {
            UnitOfWork.CurrentSession.CreateSQLQuery(@"
INSERT INTO DeliveryPersonBalance(WorkplaceId, UserId, Balance) VALUES (:workplaceId, :userId, :balance)")
            .SetParameter( "workplaceId", workplaceId )
            .SetParameter( "userId", userId )
            .SetParameter( "balance", balance )
            .ExecuteUpdate();
        }

        private bool ExistsBalance(int workplaceId, int userId)
        {
            int result = UnitOfWork.CurrentSession.CreateSQLQuery(@"
SELECT COUNT(*) FROM DeliveryPersonBalance WHERE WorkplaceId = :workplaceId AND UserId = :userId")
                .SetParameter("workplaceId", workplaceId)
                .SetParameter("userId", userId)
                .UniqueResult<int>();

            // Only a count of exactly 1 counts as existing, so any other count leads AddBalance to
            // insert.
            return result == 1;
        }

        private void UpdateBalance(int workplaceId, int userId, decimal balance)
        {
            UnitOfWork.CurrentSession.CreateSQLQuery(@"
UPDATE DeliveryPersonBalance SET Balance = :balance WHERE WorkplaceId = :workplaceId AND UserId = :userId")
            .SetParameter("workplaceId", workplaceId)
            .SetParameter("userId", userId)
            .SetParameter( "balance", balance )
            .ExecuteUpdate();
        }
    }
}
