/*
 * Gives a quantity for one line of one order, optionally tied to a sold lot. SoldLotByProduct
 * starts null, so readers must check it before use.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class QuantityLineDTO
    {
        public QuantityLineDTO()
        {
            OrderId = 0;
            TicketLineId = 0;
            Quantity = 0;
            SoldLotByProduct = null;
        }

        public int OrderId { get; set; }
        public int TicketLineId { get; set; }
        public decimal Quantity { get; set; }
        public SoldLotBySoldProductDTO SoldLotByProduct { get; set; }
    }
}
