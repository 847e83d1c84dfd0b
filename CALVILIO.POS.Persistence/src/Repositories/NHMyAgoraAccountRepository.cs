/*
 * Stores MyAgora accounts through a generic NHRepository. Delete adds a raw SQL cleanup of
 * workplace links, and an email lookup searches the loaded accounts.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHMyAgoraAccountRepository : IMyAgoraAccountRepository
{
    private readonly NHRepository<Domain.Restaurant.MyAgoraAccount> innerRepository = new();

    public void Save(Domain.Restaurant.MyAgoraAccount entity) => this.innerRepository.Save(entity);

    public void Delete(Domain.Restaurant.MyAgoraAccount entity)
    {
        // Link rows in WorkplaceMyAgoraAccount are removed first, with a bound parameter, so no
        // workplace row still refers to the account when the entity itself is deleted.
        string dml = "delete from WorkplaceMyAgoraAccount where MyAgoraAccountId = :MyAgoraAccountId";
        UnitOfWork
            .CurrentSession
            .CreateSQLQuery(dml)
            .SetParameter("MyAgoraAccountId", entity.Id)
            .ExecuteUpdate();

        this.innerRepository.Delete(entity);
    }

    public Domain.Restaurant.MyAgoraAccount FindById(int id) => this.innerRepository.Get(id);

    public IList<Domain.Restaurant.MyAgoraAccount> FindAll() => this.innerRepository.FindAll();

    /// <summary>
    /// Loads every account and filters in memory. It returns null when none matches and throws when
    /// two accounts share the email; the comparison is exact and case-sensitive.
    /// </summary>
    public Domain.Restaurant.MyAgoraAccount FindByEmail(string email) =>
        this.innerRepository.FindAll()
                            .SingleOrDefault(x => x.Email == email);
}
