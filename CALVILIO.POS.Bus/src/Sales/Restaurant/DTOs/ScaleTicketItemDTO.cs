namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    /// <summary>
    /// One weighed line of a scale ticket: the PLU read from the scale, the product, its quantity,
    /// unit price and line total.
    /// </summary>
    public class ScaleTicketItemDTO
    {
        public ScaleTicketItemDTO()
        {
            PLU = string.Empty;
            Product = string.Empty;
            Quantity = 0;
            Price = 0;
            Total = 0;
        }

        public string PLU { get; set; }
        public string Product { get; set; }
        public decimal Quantity { get; set; }
        public decimal Price { get; set; }
        public decimal Total { get; set; }
    }
}
