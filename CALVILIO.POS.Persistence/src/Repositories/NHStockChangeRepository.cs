using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Common.Localization;
using NHibernate.Linq;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories
{
    /// <summary>
    /// Repository for stock changes, working directly on the current unit-of-work session with no
    /// logical-deletion wrapper.
    /// </summary>
    public class NHStockChangeRepository : IStockChangeRepository
    {
        #region Public methods
        /// <summary>
        /// Save de la entidad que recibe como parámetro en la base de datos.
        /// </summary>
        /// <param name="entity">Entidad que se desea guardar en la base de datos.</param>
        public void Save(StockChange entity)
        {
            UnitOfWork.CurrentSession.Save(entity);
        }

        /// <summary>
        /// Delete de la entidad que recibe como parámetro en la base de datos.
        /// </summary>
        /// <param name="entity">Entidad que se desea eliminar en la base de datos.</param>
        public void Delete(StockChange entity)
        {
            UnitOfWork.CurrentSession.Delete(entity);
        }

        /// <summary>
        /// Metodo para obtener una entidad atraves de su identificador.
        /// </summary>
        /// <param name="id">Identificador por el cual se desea obtener la entidad</param>
        /// <returns>Retorna la entidad con el id pasado por parámetro. En el caso de no existir la entidad retorna null.</returns>
        public StockChange FindById(int id)
        {
            // Unlike GetById, this returns null when no stock change has the given id.
            return UnitOfWork.CurrentSession.Get<StockChange>(id);
        }

        /// <summary>
        /// Loads through GetById, so a missing id throws DomainException before any lock is
        /// attempted. Upgrade issues a database row lock held until the current transaction ends,
        /// so two terminals cannot modify the same stock change at once.
        /// </summary>
        public StockChange GetForModification(int id)
        {
            var stockChange = GetById(id);
            UnitOfWork.CurrentSession.Lock(stockChange, NHibernate.LockMode.Upgrade);
            return stockChange;
        }

        /// <summary>
        /// Gets an stock change from DB by an id
        /// </summary>
        /// <param name="id">Id of the stock change we are looking for</param>
        /// <returns>Stock change</returns>
        /// <exception cref="DomainException">Thrown if stock change is not found</exception>
        public StockChange GetById(int id)
        {
            var res = UnitOfWork.CurrentSession.Get<StockChange>(id);
            if (res == null)
                throw new DomainException(Localize.Text(Res.Msg.MSG_STOCK_CHANGE_NOT_FOUND));

            return res;
        }

        /// <summary>
        /// FindAll de las entidades en la base de datos.
        /// </summary>
        /// <returns>Retorna lista de entidades que han sido encontradas en dicha consulta.</returns>  
        public IList<StockChange> FindAll()
        {
            // DistinctRootEntity removes duplicate roots that joined collections in the mapping
            // could produce in the result rows.
            return UnitOfWork.CurrentSession.CreateCriteria(typeof(StockChange))
                .SetResultTransformer(Transformers.DistinctRootEntity)
                .List<StockChange>();
        }

        /// <summary>
        /// Gets all stock change that are child of a parent stock change and 
        /// are created with the intention of subsanate a mistake made by their parent stock change
        /// </summary>
        /// <param name="stockChangeThatHasBeenFixed">Stock cange that was made in a mistake</param>
        /// <returns>Children stock change created to subsanate a mistake made by </returns>
        public IEnumerable<StockChange> FindFixesOfId(int stockChangeThatHasBeenFixed)
        {
            // Returns a materialized list, so the query runs here and not when the caller
            // enumerates. Stock changes with no FixedStockChange are not returned.
            return UnitOfWork.CurrentSession.Query<StockChange>().Where(x => x.FixedStockChange.Id == stockChangeThatHasBeenFixed).ToList();
        }
        #endregion
    }
}
