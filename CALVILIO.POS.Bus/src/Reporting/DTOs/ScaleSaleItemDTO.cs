/*
 * Holds one item sold on a scale: ticket, scale and user labels, creation time, PLU, sale format
 * name, unit price, quantity, workplace and a read flag.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class ScaleSaleItemDTO
    {
        public ScaleSaleItemDTO()
        {
            Id = 0;
            Ticket = "";
            Scale = "";
            User = "";
            // DateTime.MinValue stands for an unset creation time.
            CreationDate =  DateTime.MinValue;  
            PLU = "";
            SaleFormatName = "";
            UnitPrice = 0M;
            Quantity = 0M;
            // A new item counts as unread until a caller sets HasBeenRead to true.
            HasBeenRead = false;
            WorkplaceId = 0;
        }

        public int Id { get; set; }
        public string Ticket { get; set; }
        public string Scale { get; set; }
        public string User { get; set; }
        public DateTime CreationDate { get; set; }
        public string PLU { get; set; }
        public string SaleFormatName { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal Quantity { get; set; }
        public bool HasBeenRead { get; set; }
        public int WorkplaceId { get; set; }
    }
}
