/*
 * Holds an amount as an integer Value plus a Currency text, which start at zero and an empty
 * string.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class AdyenSmartMenuTransactionDataAmountDTO
    {
        public AdyenSmartMenuTransactionDataAmountDTO()
        {
            Value = 0;
            Currency = "";
        }
        public int Value { get; set; }
        public string Currency { get; set; }
    }
}
