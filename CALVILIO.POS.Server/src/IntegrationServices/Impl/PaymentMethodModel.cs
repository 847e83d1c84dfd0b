/*
 * Describes one PaymentMethod element as read from an integration document. Id and Name are plain
 * values that the importer always applies. XOptional fields distinguish an omitted element, which
 * the importer leaves untouched through IfPresent, from a supplied value. XOptionalNullable fields
 * add a third state, present but empty, which the importer turns into a cleared limit or
 * CustomerType.Null.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using System;
    using System.Drawing;
    using Extensions;

    [SerializeAs("PaymentMethod")]
    public class PaymentMethodModel
    {
        /// <summary>
        /// Used directly as the entity id; the importer rejects 1.
        /// </summary>
        public int Id { get; set; }

        public string Name { get; set; }

        public XOptional<bool> GiveChange { get; set; }

        public XOptional<bool> IncludeInBalance { get; set; }

        public XOptional<bool> IncludeTipInBalance { get; set; }

        public XOptional<bool> IsValidForSale { get; set; }

        public XOptional<bool> IsValidForPurchase { get; set; }

        public XOptional<bool> OpenCashDrawer { get; set; }

        public XOptional<bool> RegisterTip { get; set; }

        public XOptional<bool> AllowOverPaid { get; set; }

        public XOptional<bool> AllowExtraInformation { get; set; }

        /// <summary>
        /// An empty value is distinct from omission and is passed to UpdateDeletionDate as such.
        /// </summary>
        public XOptionalNullable<DateTime> DeletionDate { get; set; }

        public XOptional<string> ButtonText { get; set; }

        public XOptional<Color> Color { get; set; }

        public XOptional<bool> ExtractTipFromCashdrawer { get; set; }

        public XOptional<int> Priority { get; set; }

        public XOptional<bool> RequireCustomer { get; set; }

        public XOptionalNullable<int> RequiredCustomerTypeId { get; set; }

        public XOptionalNullable<decimal> MaxAllowedPayment { get; set; }

        public XOptional<bool> IsValidForPhoneOrder { get; set; }

        public XOptional<bool> IsRefundVoucher { get; set; }

        public XOptional<bool> IsValidForRefund { get; set; }
    }
}
