/*
 * Pairs a payment method's name with a decimal amount, starting empty and at zero.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PaymentTotalDTO
    {
        public PaymentTotalDTO()
        {
            MethodName = string.Empty;
            Amount = 0.00m;
        }
        public string MethodName { get; set; }
        public decimal Amount { get; set; }
    }
}
