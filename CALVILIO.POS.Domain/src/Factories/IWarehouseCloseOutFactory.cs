/*
 * Creates a close-out for one warehouse on a date. The Warehouse type is qualified because its
 * namespace shares its name.
 */
using System;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Factories
{
	public interface IWarehouseCloseOutFactory
	{
        WarehouseCloseOut Create(DateTime date, Warehouse.Warehouse warehouse);
    }
}
