/*
 * Declares the queries that feed balance reports. Most methods come in two overloads, one scoped
 * to a PosBase master and one to a Workplace, and each takes a from/to date range and returns
 * report entries. The single AccountEntry totals, the tips-to-extract amount and the current
 * balances exist only for a master. Discounts by user, system tax entries and system document
 * summaries exist only for a workplace. Pending operations take no dates in either scope.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Services
{
    public interface IBalanceReportDAO
    {
        /// <summary>
        /// The Workplace overloads further down mirror this master set and return the same entry
        /// types.
        /// </summary>
        IEnumerable<TableCompanionSummaryEntry> GetTableCompanionSummaries(PosBase master, DateTime fromDate, DateTime toDate);

        IEnumerable<SalesBySaleCenterEntry> GetSalesBySaleCenter(PosBase master, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Payment entries are queried per document kind (sales order, invoice, delivery note,
        /// ticket), so a full payment breakdown needs all four calls.
        /// </summary>
        IEnumerable<PaymentAccountEntry> GetSalesOrderPaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetInvoicePaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate);
        /// <summary>
        /// Tips come back as TipsByPaymentMethodEntry, kept apart from the PaymentAccountEntry
        /// queries around it.
        /// </summary>
        IEnumerable<TipsByPaymentMethodEntry> GetTipAccountEntries(PosBase master, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetDeliveryNotesPaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetTicketPaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate);

        IEnumerable<AccountEntry> GetCashTransactions(PosBase master, DateTime fromDate, DateTime toDate);
        
        IEnumerable<ProductSalesEntry> GetProductSales(PosBase master, DateTime fromDate, DateTime toDate);

        IEnumerable<ProductReturnsEntry> GetProductReturns(PosBase master, DateTime fromDate, DateTime toDate);

        IEnumerable<UserSalesEntry> GetUserSales(PosBase master, DateTime fromDate, DateTime toDate);
        IEnumerable<UserPaymentEntry> GetUserPayments(PosBase master, DateTime fromDate, DateTime toDate);
        IEnumerable<DeliveryPersonAccountEntry> GetDeliveryPersonsStatus(PosBase master, DateTime fromDate, DateTime toDate);
        
        /// <summary>
        /// Takes no date range, unlike its neighbours; the workplace counterpart is named
        /// GetPendingOperationsEntries.
        /// </summary>
        IEnumerable<PendingOperationsEntry> GetPendingOperations(PosBase master);
        
        IEnumerable<InvitationsByUserEntry> GetInvitationsByUser(PosBase master, DateTime fromDate, DateTime toDate);
        IEnumerable<CancellationsByUserEntry> GetCancellationsByUser(PosBase master, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Each total returns one AccountEntry and has no Workplace overload; this one names its
        /// range day and endDay, while the others use beginDate and endDate.
        /// </summary>
        AccountEntry GetTotalTaxesAccountEntry(PosBase master, DateTime day, DateTime endDay);

        AccountEntry GetTotalSalesAccountEntry(PosBase master, DateTime beginDate, DateTime endDate);

        AccountEntry GetTotalInvoicesAccountEntry(PosBase master, DateTime beginDate, DateTime endDate);
        AccountEntry GetTotalRefundsAccountEntry(PosBase master, DateTime beginDate, DateTime endDate);

        AccountEntry GetTotalDeliveryNotesAccountEntry(PosBase master, DateTime beginDate, DateTime endDate);

        AccountEntry GetTotalSalesOrdersAccountEntry(PosBase master, DateTime beginDate, DateTime endDate);

        /// <summary>
        /// Returns a plain decimal rather than an entry, and exists only for a master.
        /// </summary>
        decimal GetTotalTipsAmountToExtractFromCashdrawer(PosBase master, DateTime beginDate, DateTime endDate);

        // Workplace reports

        IEnumerable<TableCompanionSummaryEntry> GetTableCompanionSummaries(Workplace workplace, DateTime fromDate, DateTime toDate);

        IEnumerable<SalesBySaleCenterEntry> GetSalesBySaleCenter(Workplace workplace, DateTime fromDate, DateTime toDate);

        IEnumerable<PaymentAccountEntry> GetSalesOrderPaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetInvoicePaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetDeliveryNotesPaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate);
        IEnumerable<PaymentAccountEntry> GetTicketPaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate);

        IEnumerable<AccountEntry> GetCashTransactions(Workplace workplace, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Unlike the master overload, the Workplace version takes a businessDay ahead of the date
        /// range.
        /// </summary>
        IEnumerable<ProductSalesEntry> GetProductSales(Workplace workplace, DateTime businessDay, DateTime fromDate, DateTime toDate);

        IEnumerable<ProductReturnsEntry> GetProductReturns(Workplace workplace, DateTime fromDate, DateTime toDate);

        IEnumerable<UserSalesEntry> GetUserSales(Workplace workplace, DateTime fromDate, DateTime toDate);

        IEnumerable<UserPaymentEntry> GetUserPayments(Workplace workplace, DateTime fromDate, DateTime toDate);

        IEnumerable<InvitationsByUserEntry> GetInvitationsByUser(Workplace workplace, DateTime fromDate, DateTime toDate);
        /// <summary>
        /// Discounts by user have no master counterpart.
        /// </summary>
        IEnumerable<DiscountsByUserEntry> GetDiscountsByUser(Workplace workplace, DateTime fromDate, DateTime toDate);
        IEnumerable<CancellationsByUserEntry> GetCancellationsByUser(Workplace workplace, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// System tax entries and document summaries are workplace-only, and their range parameters
        /// are named from and to.
        /// </summary>
        IEnumerable<TaxEntry> GetSystemTaxEntries(Workplace workplace, DateTime from, DateTime to);

        IEnumerable<SystemReceiptSummary> GetSystemDocumentsSummary(Workplace workplace, DateTime from, DateTime to);

        IEnumerable<TipsByPaymentMethodEntry> GetTipAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate);

        IEnumerable<DeliveryPersonAccountEntry> GetDeliveryPersonsStatus(Workplace workplace, DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Workplace counterpart of GetPendingOperations, likewise without a date range.
        /// </summary>
        IEnumerable<PendingOperationsEntry> GetPendingOperationsEntries(Workplace workplace);

        /// <summary>
        /// Takes a PosBase even though it is listed with the workplace queries, and has no date
        /// range.
        /// </summary>
        IEnumerable<PaymentMethodBalance> GetCurrentBalances(PosBase master);
    }
}
