/*
 * Exposes major groups through the domain repository interface by forwarding each call unchanged
 * to a private NHLogicalDeletionRepository instance, which decides how saves, deletes and lookups
 * reach the database.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Persistence.DBOs;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHMajorGroupRepository : IMajorGroupRepository
{
    private readonly NHLogicalDeletionRepository<MajorGroup> inner = new();

    public void Save(MajorGroup entity) => inner.Save(entity);

    public void Delete(MajorGroup entity) => inner.Delete(entity);

    public MajorGroup FindById(int id) => inner.FindById(id);

    public IList<MajorGroup> FindAll() => inner.FindAll();
}
