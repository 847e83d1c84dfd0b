/*
 * A widget entry pairing a name with an amount, both starting empty or zero.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PaymentSalesWidgetDTO
    {
        public PaymentSalesWidgetDTO()
        {
            Name = "";
            Amount = decimal.Zero;
        }

        public string Name { get; set; }
        public decimal Amount { get; set; }
    }
}
