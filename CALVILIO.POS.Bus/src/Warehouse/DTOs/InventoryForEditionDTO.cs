/*
 * Carries an inventory as edited, with its lines, counts and state, plus arrays of existing
 * warehouses, warehouse close dates and systems of measurement sent along with it. The constructor
 * gives every property a non-null starting value.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class InventoryForEditionDTO : IWithIdentity
    {
        public InventoryForEditionDTO()
        {
            Id = 0;
            // Date defaults to DateTime.Now, the local clock at construction with its time of day,
            // unlike the incoming delivery note, which starts at DateTime.MinValue.
            Date = DateTime.Now;
            Lines = new InventoryLineForEditionDTO[0];
            Reason = "";
            ExistingWarehouses = new WarehouseInListDTO[0];
            Warehouse = new WarehouseInListDTO();
            ExistingWarehouseCloseDates = new WarehouseCloseDateDTO[0];
            Counts = new InventoryCountDTO[0];
            State = new InventoryState();
            ExistingSystemsOfMeasurement = new SystemOfMeasurementForProductDTO[0];
        }

        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Reason { get; set; }
        public InventoryLineForEditionDTO[] Lines { get; set; }
        public WarehouseInListDTO[] ExistingWarehouses { get; set; }
        public WarehouseInListDTO Warehouse { get; set; }
        public WarehouseCloseDateDTO[] ExistingWarehouseCloseDates { get; set; }
        public InventoryCountDTO[] Counts { get; set; }
        public InventoryState State { get; set; }
        public SystemOfMeasurementForProductDTO[] ExistingSystemsOfMeasurement { get; set; }
    }
}
