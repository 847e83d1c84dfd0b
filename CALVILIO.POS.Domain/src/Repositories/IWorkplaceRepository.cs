/*
 * Adds to the generic Workplace repository a parameterless Get and lookups by global id or
 * connection token.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories;

public interface IWorkplaceRepository : IRepository<Workplace>
{
    Workplace Get();

    Workplace FindByGlobalId(string globalId);

    Workplace FindByConnectionToken(string connectionToken);
}
