/*
 * Defines the serialized shape of one point-of-sale close-out: its identifiers, business day,
 * opening and closing amounts, timestamps, users and verification code. It nests one balance entry
 * per payment method. The attributes fix the element names, with BusinessDay marked as a date
 * while OpenDate and CloseDate are marked as date-times.
 */
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using System;

    [SerializeAs("PosCloseOut")]
    public class PosCloseOutModel
    {
        public int Id { get; set; }

        public int PosId { get; set; }

        public int WorkplaceId { get; set; }

        [SerializeAsDate]
        public DateTime BusinessDay { get; set; }

        public decimal InitialAmount { get; set; }

        public decimal ExpectedEndAmount { get; set; }

        public decimal ActualEndAmount { get; set; }

        public string Incident { get; set; }

        [SerializeAsDateTime]
        public DateTime OpenDate { get; set; }

        public int OpenerUserId { get; set; }

        [SerializeAsDateTime]
        public DateTime CloseDate { get; set; }

        public int CloserUserId { get; set; }

        public string VerificationCode { get; set; }

        /// <summary>
        /// Each array entry is written as a Balance element.
        /// </summary>
        [SerializeAsArray(ElementName = "Balance")]
        public PaymentMethodBalanceModel[] Balances { get; set; }
    }

    [SerializeAs("PaymentMethodBalance")]
    public class PaymentMethodBalanceModel
    {
        /// <summary>
        /// Refers to a payment method by id; each entry repeats the initial, expected and actual
        /// amounts for that method alone.
        /// </summary>
        public int PaymentMethodId { get; set; }

        public decimal InitialAmount { get; set; }

        public decimal ExpectedEndAmount { get; set; }

        public decimal ActualEndAmount { get; set; }
    }
}
