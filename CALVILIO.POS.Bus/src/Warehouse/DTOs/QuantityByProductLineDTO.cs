/*
 * Ties a quantity of a sold product to an order id and a ticket line id, with a lot-control flag
 * and notes. ProductId is kept as a separate int beside Product, and nothing here keeps the two in
 * step.
 */
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    public class QuantityByProductLineDTO
    {
        public QuantityByProductLineDTO()
        {
            OrderId = 0;
            TicketLineId = 0;
            Quantity = 0;
            Product = new SoldProductDTO();
            HasLotControl = false;
            Notes = string.Empty;
            ProductId = 0;
        }

        public int OrderId { get; set; }
        public int TicketLineId { get; set; }
        public decimal Quantity { get; set; }
        public SoldProductDTO Product { get; set; }
        public bool HasLotControl { get; set; }
        public string Notes { get; set; }
        public int ProductId { get; set; }
    }
}
