/*
 * Queries training-mode activity for a POS over a date range: invoice entries as a list, sales
 * order and delivery note entries as single entries, and payment entries per document kind. It can
 * also check for any training activity by POS or by workplace, and delete activity for one POS or
 * for all of them.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services
{
    public interface ITrainingSessionDAO
    {
        IEnumerable<DocumentAccountEntry> GetInvoiceAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate);
        
        DocumentAccountEntry GetSalesOrderAccountEntry(PosBase pos, DateTime fromDate, DateTime toDate);

        DocumentAccountEntry GetDeliveryNoteAccountEntry(PosBase pos, DateTime fromDate, DateTime toDate);

        IEnumerable<PaymentAccountEntry> GetInvoicePaymentAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetSalesOrderPaymentAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetDeliveryNotePaymentAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate);

        bool IsThereTrainingActivity(PosBase pos, DateTime fromDate, DateTime toDate);

        bool IsThereTrainingActivity(Workplace workplace, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Deletion takes no date range, unlike the queries above.
        /// </summary>
        void DeleteActivity(PosBase pos);
        void DeleteAllActivity();
    }
}
