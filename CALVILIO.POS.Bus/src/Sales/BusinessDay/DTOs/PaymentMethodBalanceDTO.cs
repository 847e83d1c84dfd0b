/*
 * Balance of one payment method for a business day: the method plus its initial, expected end and
 * actual end amounts, all decimals starting at zero. CloseBusinessDayRequest and
 * GetCurrentBalancesResponse both carry arrays of this type.
 */
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.DTOs
{
    public class PaymentMethodBalanceDTO
    {
        public PaymentMethodBalanceDTO()
        {
            Method = new PaymentMethodDTO();
            InitialAmount = 0;
            ExpectedEndAmount = 0;
            ActualEndAmount = 0;
        }

        public PaymentMethodDTO Method { get; set; }
        public decimal InitialAmount { get; set; }
        public decimal ExpectedEndAmount { get; set; }
        public decimal ActualEndAmount { get; set; }
    }
}
