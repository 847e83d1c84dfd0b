/*
 * Payment methods available for an operation, plus the largest change that can be given. They
 * default to an empty array and zero.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs
{
    public class PaymentOperationDTO
    {
        public PaymentOperationDTO()
        {
            Methods = new PaymentMethodDTO[] { };
            MaxAvailableChange = 0m;
        }

        public decimal MaxAvailableChange { get; set; }
        public PaymentMethodDTO[] Methods { get; set; }
    }
}
