/*
 * Enforces that at least one stored user has an admin profile, and throws a localized
 * DomainException when none does.
 */
using System.Linq;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Extensions
{
    public static class IUserRepositoryExtensions
    {
        public static void AssertExistsAtLeastOneAdminUser(this IUserRepository repository)
        {
            // Flushing first writes pending session changes, so the query sees profile edits made
            // earlier in the same unit of work.
            UnitOfWork.CurrentSession.Flush();
            if(!repository.FindAll().Any(x => x.Profile.IsAdmin))
                throw new DomainException(Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_USER_MUST_BE_ADMINISTRATOR));
        }
    }
}
