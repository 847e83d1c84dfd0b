/*
 * Stores and retrieves sale centers by delegating each of its four members to an
 * NHLogicalDeletionRepository, so deletion and lookup follow that repository's behaviour.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHSaleCenterRepository : ISaleCenterRepository
	{
		private readonly NHLogicalDeletionRepository<SaleCenter> innerRepository = new NHLogicalDeletionRepository<SaleCenter>();

		public void Save(SaleCenter entity)
		{
			innerRepository.Save(entity);
		}

		public void Delete(SaleCenter entity)
		{
			innerRepository.Delete(entity);
		}

		public SaleCenter FindById(int id)
		{
			return innerRepository.FindById(id);
		}

		public IList<SaleCenter> FindAll()
		{
			return innerRepository.FindAll();
		}
	}
}
