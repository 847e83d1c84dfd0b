using System.Collections.Generic;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    /// <summary>
    /// Supplier repository that delegates to a logical-deletion repository, so Delete and the
    /// finders go through that repository's handling of deleted rows.
    /// </summary>
    public class NHSupplierRepository : ISupplierRepository
    {
        #region Atributos
        readonly NHLogicalDeletionRepository<Supplier> innerRepository = new NHLogicalDeletionRepository<Supplier>();
        #endregion

        #region Métodos Públicos
        /// <summary>
        /// Save de la entidad que recibe como parámetro en la base de datos.
        /// </summary>
        /// <param name="entity">Entidad que se desea guardar en la base de datos.</param>
        public void Save(Supplier entity)
        {
            innerRepository.Save(entity);
        }

        /// <summary>
        /// Delete de la entidad que recibe como parámetro en la base de datos.
        /// </summary>
        /// <param name="entity">Entidad que se desea eliminar en la base de datos.</param>
        public void Delete(Supplier entity)
        {
            innerRepository.Delete(entity);
        }

        /// <summary>
        /// Metodo para obtener una entidad atraves de su identificador.
        /// </summary>
        /// <param name="id">Identificador por el cual se desea obtener la entidad</param>
        /// <returns>Retorna la entidad con el id pasado por parámetro. En el caso de no existir la entidad retorna null.</returns>
        public Supplier FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        /// <summary>
        /// FindAll de las entidades en la base de datos.
        /// </summary>
        /// <returns>Retorna lista de entidades que han sido encontradas en dicha consulta.</returns>  
        public IList<Supplier> FindAll()
        {
            return innerRepository.FindAll();
        }

        /// <summary>
        /// Gets if the supplier has any purchase order, incoming delivery note or purchase invoice associated
        /// </summary>
        /// <returns>True if the supplier has associated documents, false otherwise</returns>
        public bool HasAssociatedDocuments(int supplierId)
        {
            // Adds the counts from the three document tables; each subquery always returns one
            // row, so the sum is zero rather than null when the supplier has no documents. For
            // example, 2 orders, 0 delivery notes and 1 invoice give 3, which is true.
            var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select sum(docs) 
from (
	select COUNT(*) docs from PurchaseOrder where SupplierId = :supplierId
	union all
	select COUNT(*) docs from IncomingDeliveryNote where SupplierId = :supplierId
	union all
	select COUNT(*) docs from PurchaseInvoice where SupplierId = :supplierId
) d");
            query.SetParameter("supplierId", supplierId);
            return query.UniqueResult<int>() > 0;
        }
        #endregion
    }
}
