/*
 * Stands in for the serial-number movement store when serial tracking should have no effect.
 * Writes are silently ignored and every query returns an empty result, so callers need no null
 * checks.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NullSerialNumberMovementDAO : ISerialNumberMovementDAO
    {
        public void DeleteSerialNumberMovementsFrom(int sourceId, MovementType movementType)
        {
        }

        public void AddRange(IEnumerable<SerialNumberMovement> movements)
        {
        }

        public string[] GetSerialNumbersInStockProduct(int warehouseId, int productId, System.DateTime upTo)
        {
            // An empty array rather than null means that no serial is reported as in stock.
            return new string[0];
        }

        public IEnumerable<SerialNumberMovement> SearchBy(string serialNumber, int? productId)
        {
            return Enumerable.Empty<SerialNumberMovement>();
        }

        public IEnumerable<SerialNumberStockDTO> GetSerialNumbersStock()
        {
            return Enumerable.Empty<SerialNumberStockDTO>();
        }
    }
}
