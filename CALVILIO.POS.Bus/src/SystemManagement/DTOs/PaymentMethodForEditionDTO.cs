/*
 * Editable form of a payment method. It holds a translatable name, many yes/no switches for cash
 * handling, tips, card processing, and sale, purchase, refund and phone-order use. It also holds a
 * priority, an optional payment limit, a required customer type, a style and a POS group scope.
 * Existing arrays list the POS groups and customer types to choose from.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PaymentMethodForEditionDTO : IWithIdentity, IStylableForEditionDTO, IAssignableDTOToPosGroups
    {
        public PaymentMethodForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            // The constructor turns off each switch it sets, so a new method is enabled for
            // nothing until flags are chosen. The POS group scope is the exception and starts
            // valid for all groups.
            IsCash = false;
            AllowOverPaid = false;
            GiveChange = false;
            IncludeInBalance = false;
            OpenCashDrawer = false;
            RegisterTip = false;
            AllowExtraInformation = false;
            UseCardProcessor = false;
            IsValidForPurchase = false;
            IsValidForSale = false;
            Style = new StyleForEditionDTO();
            ExistingPosGroups = [];
            ValidPosGroups = [];
            ValidForAllPosGroups = true;
            ExtractTipFromCashdrawer = false;
            Priority = 0;
            UseAsOnlineReservationPayment = false;
            RequireCustomer = false;
            // Starts as a fresh default instance rather than null, even while RequireCustomer is
            // false.
            RequiredCustomerType = new CustomerTypeInListDTO();
            ExistingCustomerTypes = [];
            // Null stays distinct from 0.00m, and the nullable decimal lets callers tell an unset
            // limit from a zero one.
            MaxAllowedPayment = null;
            UseAsDeliveryPersonBalance = false;
            IsValidForPhoneOrder = false;
            IncludeInBalance = false;
            IsValidForRefund = false;
            IsRefundVoucher = false;
        }
        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public bool IsCash { get; set; }
        public bool AllowOverPaid { get; set; }
        public bool GiveChange { get; set; }
        public bool IncludeInBalance { get; set; }
        public bool OpenCashDrawer { get; set; }
        public bool RegisterTip { get; set; }
        public bool AllowExtraInformation { get; set; }
        public bool UseCardProcessor { get; set; }
        public bool IsValidForSale { get; set; }
        public bool IsValidForPurchase { get; set; }
        public StyleForEditionDTO Style { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        public bool ExtractTipFromCashdrawer { get; set; }
        public int Priority { get; set; }
        public bool UseAsOnlineReservationPayment { get; set; }
        public bool RequireCustomer { get; set; }
        public CustomerTypeInListDTO RequiredCustomerType { get; set; }
        public CustomerTypeInListDTO[] ExistingCustomerTypes { get; set; }
        public decimal? MaxAllowedPayment { get; set; }
        public bool UseAsDeliveryPersonBalance { get; set; }
        public bool IsValidForPhoneOrder { get; set; }
        public bool IncludeTipInBalance { get; set; }
        public bool IsValidForRefund { get; set; }
        public bool IsRefundVoucher { get; set; }
    }
}
