/*
 * Persists NamedDiscount entities by forwarding save, delete, lookup by id and listing to a
 * private generic NHRepository, with FindById mapped onto the inner Get; no query logic of its own
 * is added.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHNamedDiscountProfileRepository : INamedDiscountRepository
{
    private readonly NHRepository<NamedDiscount> innerRepository = new();

    public void Save(NamedDiscount entity) => this.innerRepository.Save(entity);

    public void Delete(NamedDiscount entity) => this.innerRepository.Delete(entity);

    public NamedDiscount FindById(int id) => this.innerRepository.Get(id);

    public IList<NamedDiscount> FindAll() => this.innerRepository.FindAll();
}
