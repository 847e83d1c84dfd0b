/*
 * Extends the generic emailing repository with a query for emailings that are sending or
 * cancelling and a query for those tied to one EmailAccount.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IEmailingRepository : IRepository<Emailing>
    {
        IEnumerable<Emailing> FindSendingOrCancelling();
        IEnumerable<Emailing> FindByEmailAccount(EmailAccount account);
    }
}
