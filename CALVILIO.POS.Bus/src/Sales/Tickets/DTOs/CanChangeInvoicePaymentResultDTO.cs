/*
 * Reports whether an invoice's payment may be changed, defaulting to no with an empty Reason.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class CanChangeInvoicePaymentResultDTO
    {
        public CanChangeInvoicePaymentResultDTO()
        {
            CanChange = false;
            Reason = "";
        }

        public bool CanChange { get; set; }
        public string Reason { get; set; }
    }
}
