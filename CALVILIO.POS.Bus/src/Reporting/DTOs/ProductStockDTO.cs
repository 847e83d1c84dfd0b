namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    /// <summary>
    /// A product (by size and colour) whose stock in a warehouse is under its minimum, with the
    /// quantity that restocks it to its maximum.
    /// </summary>
    public class ProductStockDTO
    {
        public ProductStockDTO()
        {
            Id = 0;
            Name = string.Empty;
            Size = string.Empty;
            Color = string.Empty;
            WarehouseId = 0;
            WarehouseName = string.Empty;
            MinStock = 0;
            MaxStock = 0;
            Location = string.Empty;
            CurrentStock = 0;
            RestockQuantity = 0;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
        public int WarehouseId { get; set; }
        public string WarehouseName { get; set; }
        public decimal MinStock { get; set; }
        public decimal MaxStock { get; set; }
        public string Location { get; set; }
        public decimal CurrentStock { get; set; }
        public decimal RestockQuantity { get; set; }
    }
}
