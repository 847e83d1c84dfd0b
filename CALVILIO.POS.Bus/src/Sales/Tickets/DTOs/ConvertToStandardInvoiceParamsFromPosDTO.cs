/*
 * Carries only the buyer, preset to an empty BuyerCustomerDTO so Customer is not null after
 * construction.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class ConvertToStandardInvoiceParamsFromPosDTO
    {
        public ConvertToStandardInvoiceParamsFromPosDTO()
        {
            Customer = new BuyerCustomerDTO();
        }

        public BuyerCustomerDTO Customer { get; set; }
    }
}
