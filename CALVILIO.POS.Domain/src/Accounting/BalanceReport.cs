/*
 * Collects the figures for the balance report of a point-of-sale session. Callers set the scalar
 * properties and call the Add methods, which append entries to private lists. Readers then take
 * the lists and totals back out. Most totals are recomputed from the current list contents on
 * every read, so they reflect every Add made so far. AddTransactions splits entries by sign, while
 * AddPendingOperations and AddDeliveryPersonsStatus append their own total row on each call. The
 * Print flags only carry settings, and nothing in this class reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Accounting
{
    public class BalanceReport
    {
        /// <summary>
        /// Filled by AddInvoices; together with deliveryNotes, tickets and salesOrders it feeds
        /// TotalPaidAmount.
        /// </summary>
        private readonly List<PaymentAccountEntry> sales = new List<PaymentAccountEntry>();
        private readonly List<TipsByPaymentMethodEntry> tips = new List<TipsByPaymentMethodEntry>();
        private readonly List<PaymentAccountEntry> deliveryNotes = new List<PaymentAccountEntry>();
        private readonly List<PaymentAccountEntry> salesOrders = new List<PaymentAccountEntry>();
        private readonly List<PaymentAccountEntry> tickets = new List<PaymentAccountEntry>();
        /// <summary>
        /// inputTransactions and outputTransactions are filled only by AddTransactions, which
        /// routes each entry by the sign of its amount.
        /// </summary>
        private readonly List<AccountEntry> inputTransactions = new List<AccountEntry>();
        private readonly List<AccountEntry> outputTransactions = new List<AccountEntry>();
        private readonly List<ProductSalesEntry> productSales = new List<ProductSalesEntry>();
        private readonly List<ProductReturnsEntry> productReturns = new List<ProductReturnsEntry>();
        private readonly List<UserSalesEntry> userSales = new List<UserSalesEntry>();
        private readonly List<InvitationsByUserEntry> invitationsByUser = new List<InvitationsByUserEntry>();
        private readonly List<TableCompanionSummaryEntry> tableCompanionSummaries = new List<TableCompanionSummaryEntry>();
        private readonly List<SalesBySaleCenterEntry> salesBySaleCenter = new List<SalesBySaleCenterEntry>();
        private readonly List<CancellationsByUserEntry> cancellationsByUser = new List<CancellationsByUserEntry>();
        private readonly List<UserPaymentEntry> userPayments = new List<UserPaymentEntry>();
        /// <summary>
        /// Holds the grouped rows built by AddPendingOperations, including their header and total
        /// rows, not the raw operations.
        /// </summary>
        private readonly List<AccountEntry> pendingOperations = new List<AccountEntry>();
        private readonly List<DeliveryPersonAccountEntry> deliveryPersonsStatus = new List<DeliveryPersonAccountEntry>();

        public BalanceReport()
        { }

        public CALVILIO.POS.Domain.Restaurant.Company Company { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }
        public decimal InitialAmount { get; set; }
        public DateTime SessionDate { get; set; }
        public DateTime ReportDate { get; set; }
        public string UserName { get; set; }
        public string PosName { get; set; }
        public bool PrintProductSales { get; set; }
        public bool PrintUserSales { get; set; }
        public bool PrintFamilySales { get; set; }
        public bool PrintTableCompanionsSummary { get; set; }
        public bool PrintInvitationsByUser { get; set; }
        public bool PrintSalesBySaleCenter { get; set; }
        public bool PrintCancellationsByUser { get; set; }
        public bool PrintProductReturns { get; set; }
        public bool PrintUserPayments { get; set; }
        public bool PrintTipPayments { get; set; }
        public bool PrintPendingOperations { get; set; }
        public bool PrintPaymentMethodBalance { get; set; }
        public bool PrintVerificationCode { get; set; }
        public bool PrintDeliveryPersonsStatus { get; set; }
        public string VerificationCode { get; set; }
        public string OpenerUser { get; set; }
        public string CloserUser { get; set; }
        public PaymentMethodBalance[] PaymentMethodBalances { get; set; }
        /// <summary>
        /// These three sums need PaymentMethodBalances to be assigned first, and they are
        /// recomputed from that array on every read.
        /// </summary>
        public decimal TotalExpectedEndAmount { get => PaymentMethodBalances.Sum(x => x.ExpectedEndAmount); }
        public decimal TotalActualEndAmount { get => PaymentMethodBalances.Sum(x => x.ActualEndAmount); }
        public decimal TotalDiscrepancyAmount { get => PaymentMethodBalances.Sum(x => x.DiscrepancyAmount); }
        public AccountEntry TotalTaxes { get; set; }
        public AccountEntry TotalSales { get; set; }
        public AccountEntry TotalRefunds { get; set; }
        public AccountEntry TotalInvoices { get; set; }
        public AccountEntry TotalDeliveryNotes { get; set; }
        public AccountEntry TotalSalesOrders { get; set; }
        /// <summary>
        /// The list properties return the backing lists themselves, so entries added through them
        /// also show in the computed totals and flags.
        /// </summary>
        public IList<TipsByPaymentMethodEntry> Tips => tips;
        public IList<PaymentAccountEntry> Sales => sales;
        public IList<PaymentAccountEntry> DeliveryNotes => deliveryNotes;
        /// <summary>
        /// The Has flags ignore entries whose Quantity is zero, so a list holding only
        /// zero-quantity rows gives false.
        /// </summary>
        public bool HasSalesOrders => salesOrders.Any(x => x.Quantity != 0);
        public bool HasDeliveryNotes => deliveryNotes.Any(x => x.Quantity != 0);
        public bool HasTickets => tickets.Any(x => x.Quantity != 0);
        public IList<FamilySalesEntry> FamilySales
        {
            get
            {
                // Groups product sales by FamilyName, sorts each family's products by FormatName
                // and sorts the families by name. A new array is built on every read, so editing
                // it leaves the report unchanged.
                var products = (from x in productSales group x by x.FamilyName into x select new FamilySalesEntry(x.Key, x.OrderBy(z => z.FormatName))).OrderBy(x => x.Name);
                return products.ToArray();
            }
        }
        public IList<ProductReturnsEntry> ProductReturns => productReturns;
        public IList<UserSalesEntry> UserSales => userSales;
        public IList<UserPaymentEntry> UserPayments => userPayments;
        public IList<PaymentAccountEntry> Tickets => tickets;
        public IList<PaymentAccountEntry> SalesOrders => salesOrders;
        public IList<TableCompanionSummaryEntry> TableCompanionSummaries => tableCompanionSummaries;
        public IList<AccountEntry> InputTransactions => inputTransactions;
        public IList<InvitationsByUserEntry> InvitationsByUser => invitationsByUser;
        public IList<SalesBySaleCenterEntry> SalesBySaleCenter => salesBySaleCenter;
        public IList<AccountEntry> OutputTransactions => outputTransactions;
        public IList<AccountEntry> PendingOperations => pendingOperations;
        public IList<DeliveryPersonAccountEntry> DeliveryPersonsStatus => deliveryPersonsStatus;
        public IList<CancellationsByUserEntry> CancellationsByUser => cancellationsByUser;
        /// <summary>
        /// Input amounts are zero or positive and output amounts are negative, so
        /// TotalOutputTransactionsAmount is zero or below.
        /// </summary>
        public decimal TotalInputTransactionsAmount { get => InputTransactions.Sum(x => x.Amount); }
        public decimal TotalOutputTransactionsAmount { get => OutputTransactions.Sum(x => x.Amount); }
        public decimal CashdrawerAmount { get; set; }
        public bool ContainsTrainingActivity { get; set; }
        /// <summary>
        /// Sums the Amount of invoices, delivery notes, tickets and sales orders; tips are not part
        /// of it.
        /// </summary>
        public decimal TotalPaidAmount { get => sales.Concat(deliveryNotes).Concat(tickets).Concat(salesOrders).Sum(x => x.Amount); }

        /// <summary>
        /// Each tip figure counts whenever it is nonzero, including negative values.
        /// </summary>
        public bool HasExtractedOrPendingToExtractTips => HasExtractedTips || HasTipsPendingToExtract;
        public bool HasExtractedTips => ExtractedTips != 0M;
        public bool HasTipsPendingToExtract => TipsPendingToExtract != 0M;

        public decimal ExtractedTips { get; set; }
        public decimal TipsPendingToExtract { get; set; }

        public decimal TotalTipsAmount { get => tips.Sum(x => x.TipsAmounts); }

        public void AddProductSales(IEnumerable<ProductSalesEntry> sales)
        { productSales.AddRange(sales); }

        public void AddProductReturns(IEnumerable<ProductReturnsEntry> returns)
        { productReturns.AddRange(returns); }

        public void AddUserSales(IEnumerable<UserSalesEntry> sales)
        { userSales.AddRange(sales); }

        public void AddUserPayments(IEnumerable<UserPaymentEntry> payments)
        { userPayments.AddRange(payments); }

        public void AddTableCompanionSummaries(IEnumerable<TableCompanionSummaryEntry> summaries)
        { tableCompanionSummaries.AddRange(summaries); }

        public void AddInvoices(IEnumerable<PaymentAccountEntry> values)
        { sales.AddRange(values); }

        public void AddDeliveryNotes(IEnumerable<PaymentAccountEntry> values)
        { deliveryNotes.AddRange(values); }

        public void AddTickets(IEnumerable<PaymentAccountEntry> values)
        { tickets.AddRange(values); }

        public void AddSalesOrders(IEnumerable<PaymentAccountEntry> values)
        { salesOrders.AddRange(values); }

        public void AddInvitationsByUser(IEnumerable<InvitationsByUserEntry> values)
        { invitationsByUser.AddRange(values); }

        public void AddCancellationsByUser(IEnumerable<CancellationsByUserEntry> values)
        { cancellationsByUser.AddRange(values); }

        public void AddSalesBySaleCenter(IEnumerable<SalesBySaleCenterEntry> values)
        { salesBySaleCenter.AddRange(values); }

        public void AddTransactions(IEnumerable<AccountEntry> values)
        {
            foreach (AccountEntry t in values)
            {
                // Negative amounts go to outputs, and zero and positive amounts go to inputs; for
                // example -20 is listed as an output and 0 as an input.
                if (t.Amount < 0)
                {
                    outputTransactions.Add(t);
                }
                else
                {
                    inputTransactions.Add(t);
                }
            }
        }

        public void AddTips(IEnumerable<TipsByPaymentMethodEntry> values)
        { tips.AddRange(values); }

        public void AddPendingOperations(IEnumerable<PendingOperationsEntry> operations)
        {
            // For each sale center this adds a header row with the summed operations and amount,
            // then one row per entry showing its location indented by two spaces, then a grand
            // total over all entries. Example: center A with T1 (2 operations, 10) and T2 (1, 5)
            // gives A 3/15, T1 2/10, T2 1/5, then a total of 3/15. The operations sequence is
            // enumerated several times, so it must yield the same items each time. An empty input
            // still adds a total row of zeros.
            pendingOperations.AddRange
            (
                operations.GroupBy(x => x.SaleCenter).SelectMany(group =>
                {
                    var first = new AccountEntry(group.Key, group.Sum(x => x.Operations), group.Sum(x => x.Amount));
                    var tableEntries = group.Select(x => new AccountEntry($"  {x.Location}", x.Operations, x.Amount));

                    return first.AsArray().Concat(tableEntries);
                })
                .Concat(new AccountEntry(Localize.Text(Res.Doc.ESCPOS_TOTAL), operations.Sum(x => x.Operations), operations.Sum(x => x.Amount)).AsArray())
            );
        }

        public void AddDeliveryPersonsStatus(IEnumerable<DeliveryPersonAccountEntry> status)
        {
            // Appends the given rows plus a localized total row that sums delivering orders,
            // delivered orders and balance. Each call adds its own total row, and an empty input
            // gives a total row of zeros.
            deliveryPersonsStatus.AddRange(status.Concat(new DeliveryPersonAccountEntry(Localize.Text(Res.Doc.ESCPOS_TOTAL), status.Sum(x => x.DeliveringOrders),
                status.Sum(x => x.DeliveredOrders), status.Sum(x => x.Balance)).AsArray()));
        }
    }
}
