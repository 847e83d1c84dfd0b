/*
 * Provides allergen persistence by wrapping a generic NHibernate repository and adding a cascading
 * delete and a lookup by several ids. Delete clears the product links before the allergen itself
 * is removed.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHAllergenRepository : IAllergenRepository
	{
		readonly NHRepository<Allergen> innerRepository = new NHRepository<Allergen>();

		public void Save(Allergen entity) { innerRepository.Save(entity); }

		public void Delete(Allergen entity)
		{
			// Product-to-allergen links are removed with raw SQL first, so no ProductAllergen row
			// is left pointing at an allergen that is deleted in the next step.
			UnitOfWork.CurrentSession.CreateSQLQuery("delete from ProductAllergen where AllergenId = :allergenId")
				.SetParameter("allergenId", entity.Id)
				.ExecuteUpdate();

			innerRepository.Delete(entity);
		}

		public Allergen FindById(int id)
		{
			return innerRepository.Get(id);
		}

		public IList<Allergen> FindAll()
		{
			return innerRepository.FindAll();
		}

		public IEnumerable<Allergen> FindByIds(int[] ids)
		{
			// DistinctRootEntity drops repeated root rows; the result is copied into an array, so
			// the caller gets a finished list rather than a deferred query.
			return UnitOfWork.CurrentSession.QueryOver<Allergen>()
				.WhereRestrictionOn(x => x.Id).IsIn(ids)
				.TransformUsing(NHibernate.Transform.Transformers.DistinctRootEntity)
				.List().ToArray();
		}
	}
}
