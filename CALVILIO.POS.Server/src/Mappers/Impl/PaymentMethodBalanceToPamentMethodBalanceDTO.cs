/*
 * Turns a domain payment method balance into its DTO, copying the initial, expected and actual end
 * amounts and converting the method through the injected payment method mapper. It is the reverse
 * of the mapper that reloads the method by Id.
 */
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PaymentMethodBalanceToPamentMethodBalanceDTO : IMapper<PaymentMethodBalance,PaymentMethodBalanceDTO>
    {
        private readonly IMapper<PaymentMethod, PaymentMethodDTO> mapper;

        public PaymentMethodBalanceToPamentMethodBalanceDTO(IMapper<PaymentMethod, PaymentMethodDTO> mapper)
        {
            this.mapper = mapper;
        }
                      
        public PaymentMethodBalanceDTO Map(PaymentMethodBalance source)
        {
            return new PaymentMethodBalanceDTO
            {
                Method = mapper.Map(source.Method),
                InitialAmount = source.InitialAmount,
                ExpectedEndAmount = source.ExpectedEndAmount,
                ActualEndAmount = source.ActualEndAmount
            };
        }
    }
}
