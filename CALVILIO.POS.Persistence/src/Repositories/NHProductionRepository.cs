/*
 * Stores and loads Production entities by passing each call straight to one generic
 * NHRepository<Production>, so all their persistence behaviour comes from that repository.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    /// <summary>
    /// Productions are stored plainly, not with logical deletion: Delete removes the production and
    /// its lines.
    /// </summary>
    public class NHProductionRepository : IProductionRepository
    {
        /// <summary>
        /// Created once per repository instance and shared by all four methods.
        /// </summary>
        private readonly NHRepository<Production> innerRepository = new NHRepository<Production>();

        public void Save(Production entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(Production entity)
        {
            innerRepository.Delete(entity);
        }

        public Production FindById(int id)
        {
            // Loads through the inner repository's Get method, unlike FindAll, which keeps its
            // name.
            return innerRepository.Get(id);
        }

        public IList<Production> FindAll()
        {
            return innerRepository.FindAll();
        }
    }
}
