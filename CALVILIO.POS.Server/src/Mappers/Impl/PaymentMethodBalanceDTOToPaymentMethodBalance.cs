/*
 * Rebuilds a domain balance from its DTO by reloading the payment method from the repository by
 * the DTO's method Id, instead of using the DTO's method data, then passing the three amounts in
 * order.
 */
using CALVILIO.POS.Bus.Sales.BusinessDay.DTOs;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PaymentMethodBalanceDTOToPaymentMethodBalance : IMapper<PaymentMethodBalanceDTO, PaymentMethodBalance>
    {
        private readonly IPaymentMethodRepository repository;

        public PaymentMethodBalanceDTOToPaymentMethodBalance(IPaymentMethodRepository repository)
        {
            this.repository = repository;
        }
        
        public PaymentMethodBalance Map(PaymentMethodBalanceDTO source)
        {
            return new PaymentMethodBalance(repository.FindById(source.Method.Id),source.InitialAmount,source.ExpectedEndAmount,source.ActualEndAmount);
        }    
    }
}
