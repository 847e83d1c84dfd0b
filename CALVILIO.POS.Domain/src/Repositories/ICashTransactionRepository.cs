/*
 * Finds cash transactions between two business days, optionally limited to some workplace ids,
 * which default to null.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Accounting;


namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICashTransactionRepository : IRepository<CashTransaction>
    {
        IEnumerable<CashTransaction> FindBetweenBusinessDay(DateTime fromBusinessDay, DateTime toBusinessDay, int[] workplaceIds=null);
    }
}
