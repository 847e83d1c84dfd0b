/*
 * Carries one lot for editing: its number and product, optional packing and expiration dates with
 * their control flags, notes, movements and the existing warehouses.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class LotForEditionDTO
    {
        public LotForEditionDTO()
        {
            Id = 0;
            Number = "";
            Product = new ProductDetailsForTraceabilityDTO();
            ControlExpirationDate = false;
            ControlPackingDate = false;
            // Both dates are nullable and start null, while their control flags start false. Notes
            // has no initializer, so it starts null even though Number starts as an empty string.
            PackingDate = null;
            ExpirationDate = null;
            Movements = new LotMovementForEditionDTO[0];
            ExistingWarehouses = new WarehouseInListDTO[0];
        }

        public string Number { get; set; }
        public ProductDetailsForTraceabilityDTO Product { get; set; }
        public bool ControlExpirationDate { get; set; }
        public bool ControlPackingDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public DateTime? PackingDate { get; set; }
        public string Notes { get; set; }
        public int Id { get; set; }
        public LotMovementForEditionDTO[] Movements { get; set; }
        public WarehouseInListDTO[] ExistingWarehouses { get; set; }
    }
}
