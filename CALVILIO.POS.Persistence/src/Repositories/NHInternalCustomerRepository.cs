using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary>
	/// Repositorio de InternalCustomer
	/// </summary>
	public class NHInternalCustomerRepository : IInternalCustomerRepository
	{
		/// <summary>
		/// Save, delete and lookups go through the logical-deletion repository, so deleted
		/// customers keep their rows.
		/// </summary>
		private readonly NHLogicalDeletionRepository<InternalCustomer> innerRepository = new NHLogicalDeletionRepository<InternalCustomer>();

		/// <summary>
		/// Realiza el alta o modificación de la entidad en el repositorio
		/// </summary>
		/// <param name="entity">La entidad que se va a persistir</param>
		public void Save(InternalCustomer entity)
		{
			innerRepository.Save(entity);
		}

		/// <summary>
		/// Elimina una entidad del repositorio
		/// </summary>
		/// <param name="entity">La entidad que se va a eliminar</param>
		public void Delete(InternalCustomer entity)
		{
			innerRepository.Delete(entity);
		}

		/// <summary>
		/// Recupera una entidad a partir de su identidad
		/// </summary>
		/// <param name="id">Identidad de la entidad que se desea recuperar</param>
		/// <returns>La entidad cuyo identificador que coincide con el identificador pasado como parámetro, o
		/// null si no se encuentra ningún elemento con ese identificador</returns>
		public InternalCustomer FindById(int id)
		{
			return innerRepository.FindById(id);
		}

		/// <summary>
		/// Obtiene todos los elementos del repositorio
		/// </summary>
		/// <returns>La colección de elementos del repositorio</returns>
		public IList<InternalCustomer> FindAll()
		{
			return innerRepository.FindAll();
		}

		/// <summary>
		/// Encuentra el cliente interno por el id del almacén.
		/// </summary>
		/// <param name="id">Id del almacén</param>
		/// <returns>El cliente interno</returns>
		public Maybe<InternalCustomer> FindByWarehouseId(int id)
		{
			// Filters out logically deleted rows by hand, since this query bypasses the inner
			// repository. SingleOrDefault throws if two live customers share the warehouse.
			return
				UnitOfWork.CurrentSession.QueryOver<InternalCustomer>()
					.Where(x => x.CustomerWarehouse.Id == id && x.DeletionDate == null)
					.TransformUsing(Transformers.DistinctRootEntity)
					.List()
					.SingleOrDefault();
		}

		/// <summary>
		/// Same rule as the warehouse lookup: only live rows count, at most one per customer, and
		/// none gives an empty Maybe.
		/// </summary>
		public Maybe<InternalCustomer> FindByCustomerId(int id)
		{
			return
				UnitOfWork.CurrentSession.QueryOver<InternalCustomer>()
					.Where(x => x.Customer.Id == id && x.DeletionDate == null)
					.TransformUsing(Transformers.DistinctRootEntity)
					.List()
					.SingleOrDefault();
		}
	}
}
