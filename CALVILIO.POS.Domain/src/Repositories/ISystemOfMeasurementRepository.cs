/*
 * Extends the generic repository for systems of measurement with checks whether a system or a unit
 * can be deleted and whether a unit is used in movements. It also looks up the system that owns a
 * unit.
 */
using CALVILIO.POS.Domain.Warehouse;
using System;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ISystemOfMeasurementRepository : IRepository<SystemOfMeasurement>
    {
        bool SystemCanBeDeleted(Int32 systemId);
        bool UnitCanBeDeleted(Int32 unitId);
        bool UnitIsUsedInMovements(Int32 unitId);

        SystemOfMeasurement GetSystemByUnit(Int32 unitId);
    }
}
