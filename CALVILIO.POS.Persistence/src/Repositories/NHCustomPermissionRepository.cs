/*
 * Persists CustomPermission entities by handing saves, lookups and listings to a generic
 * NHRepository. Deleting goes further: it first removes the permission's rows from
 * ProfileCustomPermission with raw SQL on the current unit-of-work session, and only then deletes
 * the entity itself.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.Stack.Persistence;
using System.Collections.Generic;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCustomPermissionRepository : ICustomPermissionRepository
    {
        public void Save(CustomPermission entity)
        {
            innerRepository.Save(entity);
        }

       public void Delete(CustomPermission entity)
       {
           // The link rows are cleared first so that no ProfileCustomPermission row still refers
           // to this permission's Id once the permission is gone.
           UnitOfWork.CurrentSession.CreateSQLQuery("delete from ProfileCustomPermission where PermissionId = :id")
                                               .SetParameter("id", entity.Id)
                                               .ExecuteUpdate();
           innerRepository.Delete(entity);
       }

        public CustomPermission FindById(int id)
        {
            return innerRepository.Get(id);
        }

        public IList<CustomPermission> FindAll()
        {
            return innerRepository.FindAll();
        }

        readonly NHRepository<CustomPermission> innerRepository = new NHRepository<CustomPermission>();
    }
}
