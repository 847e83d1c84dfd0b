/*
 * Stores systems of measurement through a logical-deletion repository and answers whether a system
 * or a single unit may be deleted. A unit is deletable only when no product refers to it and no
 * purchase, delivery-note, production, stock-change or inventory line uses it. A system is
 * deletable only when every one of its units is. It also finds the system that owns a unit through
 * an HQL join over the system's unit collection.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHSystemOfMeasurementRepository : ISystemOfMeasurementRepository
    {
        readonly NHLogicalDeletionRepository<SystemOfMeasurement> innerRepository = new NHLogicalDeletionRepository<SystemOfMeasurement>();

        #region ISystemOfMeasurementRepository Members

        public void Save(SystemOfMeasurement entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(SystemOfMeasurement entity)
        {
            innerRepository.Delete(entity);
        }

        public SystemOfMeasurement FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<SystemOfMeasurement> FindAll()
        {
            return innerRepository.FindAll();
        }

        public bool SystemCanBeDeleted(int systemId)
        {
            var system = FindById(systemId);
            // All stops at the first unit that is still in use, and a system with no units counts
            // as deletable.
            return system.GetAllUnits().All(unit => UnitCanBeDeleted(unit.Id));
        }

        public bool UnitCanBeDeleted(int unitId)
        {
            return !UnitIsUsedInMovements(unitId) && !UnitIsUsedInProducts(unitId);
        }

        public bool UnitIsUsedInProducts(int unitId)
        {
            // A product counts as using the unit when its purchase, stock, production or recipe
            // unit matches it; any matching row makes the count positive.
            return UnitOfWork.CurrentSession.QueryOver<Product>()
                .Where(x => x.PurchaseUnit.Id == unitId ||
                            x.StockUnit.Id == unitId ||
                            x.ProductionUnit.Id == unitId ||
                            x.Recipe.Unit.Id == unitId)
                .RowCount() > 0;
        }

        public bool UnitIsUsedInMovements(int unitId)
        {
            const string QUERY =
                @"
select distinct 1 from PurchaseOrderLine where PurchaseUnitId = :unitId
union
select distinct 1 from IncomingDeliveryNoteLine where PurchaseUnitId = :unitId
union
select distinct 1 from ProductionLine where ProductionUnitId = :unitId
union
select distinct 1 from ProductionLine where StockUnitId = :unitId
union
select distinct 1 from StockChangeLine where StockUnitId = :unitId
union
select distinct 1 from InventoryLine where StockUnitId = :unitId
";
            // Each branch yields the constant 1 when its table references the unit, and union
            // folds these into one row, so the query returns a single 1 or no row at all; no row
            // comes back as null.
            var result = UnitOfWork.CurrentSession.CreateSQLQuery(QUERY)
                .SetParameter("unitId", unitId)
                .UniqueResult<int?>();

            return result.HasValue && result.Value == 1;
        }

        /// <summary>
        /// SingleOrDefault gives null when no system owns the unit and throws if the unit appears
        /// in more than one system.
        /// </summary>
        public SystemOfMeasurement GetSystemByUnit(int unitId) => UnitOfWork.CurrentSession.CreateQuery(@"
select s from SystemOfMeasurement s join s.allUnits u
where u.Id = :unitId
").SetParameter("unitId", unitId).List<SystemOfMeasurement>().SingleOrDefault();

        #endregion
    }
}
