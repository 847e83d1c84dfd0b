/*
 * Pairs a LotInDocumentDTO with a decimal quantity. The lot starts as an empty instance and the
 * quantity as 0.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class QuantityByLotDTO
    {
        public QuantityByLotDTO()
        {
            Lot = new LotInDocumentDTO();
            Quantity = 0;
        }

        public LotInDocumentDTO Lot { get; set; }
        public decimal Quantity { get; set; }
    }
}
