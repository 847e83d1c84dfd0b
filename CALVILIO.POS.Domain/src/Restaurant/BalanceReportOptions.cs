/*
 * Carries the switches for what a balance report includes, as independent boolean properties that
 * start false. Equality and hashing take in all fifteen flags, so two option sets match only when
 * every flag agrees.
 */
using System;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class BalanceReportOptions
    {

        /// <summary>
        /// Sets fourteen flags explicitly; IncludeProductReturns is not assigned here and still
        /// starts false as the default for bool.
        /// </summary>
        public BalanceReportOptions()
        {
            this.IncludeProductSales = false;
            this.IncludeUserSales = false;
            this.IncludeFamilySales = false;
            this.IncludeTableCompanionsSummary = false;
            this.IncludeDiscrepancyAmount = false;
            this.IncludeInvitationsByUser = false;
            this.IncludeSaleCenterSales = false;
            this.IncludeCancellationsByUser = false;
            this.IncludeUserPayments = false;
            this.IncludeVerificationCode = false;
            this.IncludePaymentTips = false;
            this.IncludePendingOperations = false;
            this.UseDeliveryNoteData = false;
            this.IncludeDeliveryPersonsStatus = false;
        }

        /// <summary>
        /// Every flag is publicly settable and each one feeds GetHashCode, so changing a flag on an
        /// instance already used as a dictionary key or set member changes its hash.
        /// </summary>
        public bool IncludeProductSales { get; set; }
        public bool IncludeUserSales { get; set; }
        public bool IncludeFamilySales { get; set; }
        public bool IncludeTableCompanionsSummary { get; set; }
        public bool IncludeDiscrepancyAmount { get; set; }
        public bool IncludeInvitationsByUser { get; set; }
        public bool IncludeSaleCenterSales { get; set; }
        public bool IncludeCancellationsByUser { get; set; }
        public bool IncludeProductReturns { get; set; }
        public bool IncludeUserPayments { get; set; }
        public bool IncludeVerificationCode { get; set; }
        public bool IncludePaymentTips { get; set; }
        public bool IncludePendingOperations { get; set; }
        public bool UseDeliveryNoteData { get; set; }
        public bool IncludeDeliveryPersonsStatus { get; set; }

        /// <summary>
        /// Compares flag by flag; Equals(object) calls it after the null, reference and exact-type
        /// checks.
        /// </summary>
        protected bool Equals(BalanceReportOptions other)
        {
            return this.IncludeProductSales.Equals(other.IncludeProductSales)
                && this.IncludeUserSales.Equals(other.IncludeUserSales)
                && this.IncludeFamilySales.Equals(other.IncludeFamilySales)
                && this.IncludeTableCompanionsSummary.Equals(other.IncludeTableCompanionsSummary)
                && this.IncludeDiscrepancyAmount.Equals(other.IncludeDiscrepancyAmount)
                && this.IncludeInvitationsByUser.Equals(other.IncludeInvitationsByUser)
                && this.IncludeSaleCenterSales.Equals(other.IncludeSaleCenterSales)
                && this.IncludeCancellationsByUser.Equals(other.IncludeCancellationsByUser)
                && this.IncludeProductReturns.Equals(other.IncludeProductReturns)
                && this.IncludeUserPayments.Equals(other.IncludeUserPayments)
                && this.IncludeVerificationCode.Equals(other.IncludeVerificationCode)
                && this.IncludePaymentTips.Equals(other.IncludePaymentTips)
                && this.IncludePendingOperations.Equals(other.IncludePendingOperations)
                && this.UseDeliveryNoteData.Equals(other.UseDeliveryNoteData)
                && this.IncludeDeliveryPersonsStatus.Equals(other.IncludeDeliveryPersonsStatus);
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type test means a subclass instance never equals a base instance, even
            // with identical flags.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((BalanceReportOptions) obj);
        }

        public override int GetHashCode()
        {
            // Folds each flag's hash (1 for true, 0 for false) as hash = hash * 397 ^ next, from
            // IncludeProductSales down to IncludeDeliveryPersonsStatus. With every flag false the
            // result is 0; with only IncludeDeliveryPersonsStatus true it is 1; with only
            // IncludePendingOperations true it is 1 * 397 * 397 = 157609. Early flags are
            // multiplied by 397 up to fourteen times, which exceeds the int range and wraps when
            // overflow checking is off.
            return (((((((((((((this.IncludeProductSales.GetHashCode() * 397 ^ this.IncludeUserSales.GetHashCode()) * 397
                ^ this.IncludeFamilySales.GetHashCode()) * 397 ^ this.IncludeTableCompanionsSummary.GetHashCode()) * 397
                ^ this.IncludeDiscrepancyAmount.GetHashCode()) * 397 ^ this.IncludeInvitationsByUser.GetHashCode()) * 397
                ^ this.IncludeSaleCenterSales.GetHashCode()) * 397 ^ this.IncludeCancellationsByUser.GetHashCode()) * 397
                ^ this.IncludeProductReturns.GetHashCode()) * 397 ^ this.IncludeUserPayments.GetHashCode()) * 397
                ^ this.IncludeVerificationCode.GetHashCode()) * 397 ^ this.IncludePaymentTips.GetHashCode()) * 397
                ^ this.IncludePendingOperations.GetHashCode()) * 397 ^ this.UseDeliveryNoteData.GetHashCode()) * 397
                ^ this.IncludeDeliveryPersonsStatus.GetHashCode();
        }
    }
}
