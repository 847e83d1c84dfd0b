/*
 * Groups one named inventory count and its lines. A new instance has id zero, an empty name and an
 * empty line array, and UpdateInventoryCountRequest pairs one of these with an inventory id.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class InventoryCountDTO
    {
        public InventoryCountDTO()
        {
            Id = 0;
            Name = string.Empty;
            Lines = new InventoryCountLineDTO[0];
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public InventoryCountLineDTO[] Lines { get; set; }
    }
}
