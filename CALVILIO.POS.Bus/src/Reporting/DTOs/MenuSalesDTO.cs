/*
 * Links a menu sale format and its quantity, gross and net amounts to one item sale format and
 * that item's quantity. Only the menu side carries amounts; the item side has just an id, a name
 * and a quantity.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class MenuSalesDTO
    {
        public MenuSalesDTO()
        {
            MenuSaleFormatId = 0;
            MenuSaleFormatName = string.Empty;
            MenuQuantity = decimal.Zero;
            MenuGrossAmount = decimal.Zero;
            MenuNetAmount = decimal.Zero;
            ItemSaleFormatId = 0;
            ItemSaleFormatName = string.Empty;
            ItemQuantity = decimal.Zero;
        }

        public int MenuSaleFormatId { get; set; }
        public string MenuSaleFormatName { get; set; }
        public decimal MenuQuantity { get; set; }
        public decimal MenuGrossAmount { get; set; }
        public decimal MenuNetAmount { get; set; }
        public int ItemSaleFormatId { get; set; }
        public string ItemSaleFormatName { get; set; }
        public decimal ItemQuantity { get; set; }
    }
}
