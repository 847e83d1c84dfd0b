/*
 * Stores CustomerType entities through an NHLogicalDeletionRepository, passing saves, deletes and
 * lookups straight through.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;

using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHCustomerTypeRepository : ICustomerTypeRepository
    {
        public void Save(CustomerType entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(CustomerType entity)
        {
            innerRepository.Delete(entity);
        }

        public CustomerType FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<CustomerType> FindAll()
        {
            // Results come back in ascending Id order, whatever order the inner repository returns
            // them in.
            return innerRepository.FindAll()
                             .OrderBy(x => x.Id)
                             .ToList();
        }

        readonly NHLogicalDeletionRepository<CustomerType> innerRepository = new NHLogicalDeletionRepository<CustomerType>();
    }
}
