using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;

using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Persistence.Repositories
{
	/// <summary>
	/// Repositorio de InternalSupplier
	/// </summary>
	public class NHInternalSupplierRepository : IInternalSupplierRepository
	{
		/// <summary>
		/// All CRUD calls are delegated here, so Delete sets the deletion mark rather than removing
		/// the row.
		/// </summary>
		private readonly NHLogicalDeletionRepository<InternalSupplier> innerRepository = new NHLogicalDeletionRepository<InternalSupplier>();

		/// <summary>
		/// Realiza el alta o modificación de la entidad en el repositorio
		/// </summary>
		/// <param name="entity">La entidad que se va a persistir</param>
		public void Save(InternalSupplier entity)
		{
			innerRepository.Save(entity);
		}

		/// <summary>
		/// Elimina una entidad del repositorio
		/// </summary>
		/// <param name="entity">La entidad que se va a eliminar</param>
		public void Delete(InternalSupplier entity)
		{
			innerRepository.Delete(entity);
		}

		/// <summary>
		/// Recupera una entidad a partir de su identidad
		/// </summary>
		/// <param name="id">Identidad de la entidad que se desea recuperar</param>
		/// <returns>La entidad cuyo identificador que coincide con el identificador pasado como parámetro, o
		/// null si no se encuentra ningún elemento con ese identificador</returns>
		public InternalSupplier FindById(int id)
		{
			return innerRepository.FindById(id);
		}

		/// <summary>
		/// Obtiene todos los elementos del repositorio
		/// </summary>
		/// <returns>La colección de elementos del repositorio</returns>
		public IList<InternalSupplier> FindAll()
		{
			return innerRepository.FindAll();
		}

		/// <summary>
		/// Busca el proveedor interno por el id del proveedor
		/// </summary>
		/// <param name="id">Id del proveedor</param>
		/// <returns>La entidad del proveedor interno</returns>
		public Maybe<InternalSupplier> FindBySupplierId(int id)
		{
			// Only non-deleted suppliers match. More than one live row for the same supplier makes
			// SingleOrDefault throw; no match gives an empty Maybe.
			return
				UnitOfWork.CurrentSession.QueryOver<InternalSupplier>()
					.Where(x => x.Supplier.Id == id && x.DeletionDate == null)
					.TransformUsing(Transformers.DistinctRootEntity)
					.List()
					.SingleOrDefault();
		}
	}
}
