/*
 * Builds the edit-form view of a payment method: it copies the method's own settings and adds the
 * lists of every POS group and customer type, so the form can offer them as choices. Each call to
 * Map reads both repositories in full, maps each item with the injected list mappers, and then
 * decides how group validity is shown. The name and style text come from translation lookups keyed
 * by the payment method's Id. The whole result is built in one object initializer, and the source
 * entity is not changed.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PaymentMethodToPaymentMethodForEditionDTOMapper : IMapper<PaymentMethod, PaymentMethodForEditionDTO>
    {
        /// <summary>
        /// Repositories and mappers set once by the constructor and reused on every Map call; the
        /// source PaymentMethod is the only per-call input.
        /// </summary>
        readonly IPosGroupRepository posGroupRepository;
        readonly IMapper<PosGroup, PosGroupInListDTO> posGroupMapper;
        readonly IStyleMapper styleMapper;
        readonly IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper;
        readonly ICustomerTypeRepository customerTypeRepository;
        private readonly ITranslatableStringDAO translatableStringDAO;

        public PaymentMethodToPaymentMethodForEditionDTOMapper
            (
                IPosGroupRepository posGroupRepository,
                IMapper<PosGroup, PosGroupInListDTO> posGroupMapper,
                IStyleMapper styleMapper,
                IMapper<CustomerType, CustomerTypeInListDTO> customerTypeMapper,
                ICustomerTypeRepository customerTypeRepository,
                ITranslatableStringDAO translatableStringDAO
            )
        {
            this.posGroupRepository = posGroupRepository;
            this.posGroupMapper = posGroupMapper;
            this.styleMapper = styleMapper;
            this.customerTypeMapper = customerTypeMapper;
            this.customerTypeRepository = customerTypeRepository;
            this.translatableStringDAO = translatableStringDAO;
        }

        public PaymentMethodForEditionDTO Map(PaymentMethod source)
        {
            // Every POS group is loaded and mapped on each call, with no filter, and becomes
            // ExistingPosGroups.
            var posGroups = posGroupRepository.FindAll().Select(posGroupMapper.Map).ToArray();
            // A method counts as valid for all groups if its flag is set or if exactly one POS
            // group exists. For example, with one group and the flag false, the result still
            // reports true.
            var validForAllPosGroups = source.ValidForAllPosGroups || posGroups.Length == 1;
            // When treated as valid for all, ValidPosGroups is an empty array even if the source
            // lists groups, so the form gets either the flag or an explicit list, never both.
            var validPosGroups = validForAllPosGroups ? new PosGroupInListDTO[] { } : source.ValidPosGroups.Select(posGroupMapper.Map).ToArray();
            // Every customer type is loaded and mapped for ExistingCustomerTypes, independent of
            // RequiredCustomerType.
            var customerTypes =
                customerTypeRepository.FindAll().Select(customerTypeMapper.Map).ToArray();
            
            PaymentMethodForEditionDTO result = new PaymentMethodForEditionDTO
            {
                Id = source.Id,
                AllowOverPaid = source.AllowOverPaid,
                GiveChange = source.GiveChange,
                IncludeInBalance = source.IncludeInBalance,
                Name = translatableStringDAO.Load(DBTranslationKeys.PaymentMethodName(source.Id), source.Name),
                OpenCashDrawer = source.OpenCashDrawer,
                RegisterTip =  source.RegisterTip,
                IsCash = source.IsCash,
                AllowExtraInformation = source.AllowExtraInformation,
                UseCardProcessor = source.UseCardProcessor,
                IsValidForSale = source.IsValidForSale,
                IsValidForPurchase = source.IsValidForPurchase,
                ExistingPosGroups = posGroups,
                ValidForAllPosGroups = validForAllPosGroups,
                ValidPosGroups = validPosGroups,
                Style = styleMapper.Map(DBTranslationKeys.PaymentMethodStyleText(source.Id), source.Style),
                ExtractTipFromCashdrawer = source.ExtractTipFromCashdrawer,
                Priority = source.Priority,
                UseAsOnlineReservationPayment = source.UseAsOnlineReservationPayment,
                RequireCustomer = source.RequireCustomer,
                RequiredCustomerType = customerTypeMapper.Map(source.RequiredCustomerType),
                ExistingCustomerTypes = customerTypes,
                MaxAllowedPayment = source.MaxAllowedPayment,
                IsValidForPhoneOrder = source.IsValidForPhoneOrder,
                UseAsDeliveryPersonBalance = source.UseAsDeliveryPersonBalance,
                IncludeTipInBalance = source.IncludeTipInBalance,
                IsValidForRefund = source.IsValidForRefund,
                IsRefundVoucher = source.IsRefundVoucher
            };

            return result;
        }
    }
}
