/*
 * Options object listing, as independent booleans, which optional parts a balance report should
 * contain. The constructor sets all fifteen flags to false, so a caller must opt in to each part
 * it wants. Fourteen Include flags name parts to add, such as sales by product, user or family,
 * tips, returns, pending operations and delivery person status. UseDeliveryNoteData differs from
 * the rest because it selects the data source rather than adding a part.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class BalanceReportOptionsDTO
    {
        public BalanceReportOptionsDTO()
        {
            IncludeProductSales = false;
            IncludeUserSales = false;
            IncludeFamilySales = false;
            IncludeTableCompanionsSummary = false;
            IncludeDiscrepancyAmount = false;
            IncludeInvitationsByUser = false;
            IncludeSaleCenterSales = false;
            IncludeCancellationsByUser = false;
            IncludeProductReturns = false;
            IncludeUserPayments = false;
            IncludeVerificationCode = false;
            IncludePaymentTips = false;
            IncludePendingOperations = false;
            // Unlike the Include flags, this one does not add a part to the report, and it starts
            // false like the others.
            UseDeliveryNoteData = false;
            IncludeDeliveryPersonsStatus = false;
        }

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

        /// <summary>
        /// Toma de los datos del albarán, en lugar de los de las facturas y notas de crédito.
        /// </summary>
        public bool UseDeliveryNoteData { get; set; }

        public bool IncludeDeliveryPersonsStatus { get; set; }
    }
}
