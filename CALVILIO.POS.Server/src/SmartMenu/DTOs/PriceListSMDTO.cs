/*
 * Identifies a price list by a numeric id and a name.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class PriceListSMDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
