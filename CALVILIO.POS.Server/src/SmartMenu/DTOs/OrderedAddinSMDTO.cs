/*
 * An add-in chosen for an ordered product, identified only by its sale format id.
 */
namespace CALVILIO.POS.Server.SmartMenu.DTOs
{

    public class OrderedAddinSMDTO
    {
        public OrderedAddinSMDTO()
        {
            SaleFormatId = 0;
        }

        public int SaleFormatId { get; set; }
    }
}
