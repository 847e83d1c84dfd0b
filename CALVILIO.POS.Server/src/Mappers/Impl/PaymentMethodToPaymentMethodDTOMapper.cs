/*
 * Maps a domain payment method to its DTO. The payment behavior flags, limits and refund settings
 * are copied directly, while the style and the required customer type are delegated to the two
 * injected mappers.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PaymentMethodToPaymentMethodDTOMapper : IMapper<CALVILIO.POS.Domain.Restaurant.PaymentMethod, PaymentMethodDTO>
    {
        private readonly IMapper<CALVILIO.POS.Domain.Style, StyleDTO> styleMapper;
        /// <summary>
        /// Maps the customer type a method may require into its list DTO form.
        /// </summary>
        private readonly IMapper<CALVILIO.POS.Domain.Restaurant.CustomerType, CustomerTypeInListDTO> typeMapper;

        public PaymentMethodToPaymentMethodDTOMapper(IMapper<CALVILIO.POS.Domain.Style, StyleDTO> styleMapper, IMapper<CALVILIO.POS.Domain.Restaurant.CustomerType, CustomerTypeInListDTO> typeMapper)
        {
            this.styleMapper = styleMapper;
            this.typeMapper = typeMapper;
        }

        public PaymentMethodDTO Map(CALVILIO.POS.Domain.Restaurant.PaymentMethod source)
        {
            // Both nested mappers are invoked even when RequireCustomer is false, so
            // RequiredCustomerType is mapped whether or not it is used, and a null there is passed
            // straight to the type mapper.
            return new PaymentMethodDTO
            {
                AllowOverPaid = source.AllowOverPaid,
                GiveChange = source.GiveChange,
                IsCash = source.IsCash,
                RegisterTip = source.RegisterTip,
                AllowExtraInformation = source.AllowExtraInformation,
                UseCardProcessor = source.UseCardProcessor,
                IncludeInBalance = source.IncludeInBalance,
                ExtractTipFromCashdrawer = source.ExtractTipFromCashdrawer,
                Id = source.Id,
                Name = source.Name,
                Style = styleMapper.Map(source.Style),
                RequireCustomer = source.RequireCustomer,
                RequiredCustomerType = typeMapper.Map(source.RequiredCustomerType),
                MaxAllowedPayment = source.MaxAllowedPayment,
                UseAsDeliveryPersonBalance = source.UseAsDeliveryPersonBalance,
                IsValidForRefund = source.IsValidForRefund,
                IsRefundVoucher = source.IsRefundVoucher
            };
        }
    }
}
