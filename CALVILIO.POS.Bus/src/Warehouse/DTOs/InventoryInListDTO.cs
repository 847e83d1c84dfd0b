/*
 * One inventory list row. Warehouse here is only a name string, whereas the edition type holds a
 * WarehouseInListDTO object.
 */
using System;
using CALVILIO.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class InventoryInListDTO : IWithIdentity
    {
        public InventoryInListDTO()
        {
            Id = 0;
            // Date is the local DateTime.Now at construction, and the three cost price amounts
            // start at zero.
            Date = DateTime.Now;
            Reason = "";
            Warehouse = "";
            TotalCostPrice = 0;
            ActualCostPrice = 0;
            ExpectedCostPrice = 0;
            State = new InventoryState();
        }

        public int Id { get; set; }
        public DateTime Date { get; set; }
        public string Reason { get; set; }
        public string Warehouse { get; set; }
        public decimal TotalCostPrice { get; set; }
        public decimal ActualCostPrice { get; set; }
        public decimal ExpectedCostPrice { get; set; }
        public InventoryState State { get; set; }
    }
}
