/*
 * Assembles balance reports by pulling totals and per-section entries from the balance DAO over a
 * time window and copying print flags from settings. The three till reports share the private
 * Generate and differ only in where the window starts and where the payment-method balances come
 * from. GenerateFinal takes counted balances from the caller and adds a verification code, while
 * GenerateTotal and GeneratePartial read the current balances from the DAO. GenerateSystem fills a
 * SystemCloseOutReport for a whole workplace the same way, bounded by the close-out's own dates.
 * Every window ends at the current time truncated to seconds, except for a closed close-out, which
 * ends at its CloseDate.
 */
using System;
using System.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services.Impl
{
    /// <summary>
    /// Builds the balance reports from the figures of the balance DAO: a master till's reports
    /// cover its open day (the partial one since the last partial balance), with the sections its
    /// report options ask for; the system close-out covers the workplace's day with the sections
    /// of the workplace's close-out settings.
    /// </summary>
    public class BalanceReportGenerator : IBalanceReportGenerator
    {
        /// <summary>
        /// Source of every sales, tax, payment and balance figure; this class only picks the window
        /// and the print flags.
        /// </summary>
        private readonly IBalanceReportDAO dao;
        /// <summary>
        /// Used only to put the company on each report header.
        /// </summary>
        private readonly ICompanyRepository companyRepository;

        public BalanceReportGenerator(IBalanceReportDAO dao, ICompanyRepository companyRepository)
        {
            this.dao = dao;
            this.companyRepository = companyRepository;
        }

        /// <summary>
        /// The closing report, with the counted balances and a new verification code (unique per
        /// close-out, as the close-out table requires).
        /// </summary>
        public BalanceReport GenerateFinal(PosBase master, User user, PaymentMethodBalance[] balances)
        {
            // OpenDate.Value throws InvalidOperationException when the till has no open date, so
            // the till must be open when this is called.
            var report = Generate(master, user, master.OpenDate.Value, balances);
            // The code is the first 12 of the 32 hex digits a Guid prints in "N" format,
            // upper-cased; e.g. a Guid whose N form begins 0a1b2c3d4e5f gives 0A1B2C3D4E5F. Only
            // the final report gets one, set after Generate has built it.
            report.VerificationCode = Guid.NewGuid().ToString("N").Substring(0, 12).ToUpperInvariant();
            return report;
        }

        public BalanceReport GenerateTotal(PosBase master, User user)
        {
            // Covers the whole open day, from OpenDate to now, using the balances the DAO
            // currently computes rather than counted ones.
            return Generate(master, user, master.OpenDate.Value, dao.GetCurrentBalances(master).ToArray());
        }

        public BalanceReport GeneratePartial(PosBase master, User user)
        {
            // The window starts at the last partial balance when there was one, otherwise at the
            // open date; e.g. a till opened at 08:00 with a partial at 14:00 reports from 14:00 to
            // now. OpenDate.Value is read only when no partial date exists, and then it must be
            // set.
            return Generate(master, user, master.LastPartialBalanceDate ?? master.OpenDate.Value, dao.GetCurrentBalances(master).ToArray());
        }

        public SystemCloseOutReport GenerateSystem(SystemCloseOut closeOut, User user)
        {
            // The workplace comes from the close-out rather than from a till, so every DAO query
            // here spans the whole workplace.
            var workplace = closeOut.Workplace;
            var from = closeOut.OpenDate;
            // A close-out that is still open has no CloseDate, so its report runs up to the
            // current second, while PrintDate is always now.
            var to = closeOut.CloseDate ?? SystemTime.NowTruncToSeconds();
            // Print flags come from the workplace's close-out settings: PrintPaymentMethodBalance
            // follows the discrepancy-amount setting and PrintTipPayments the
            // tips-by-payment-method one. Each query result is turned into an array here, so the
            // report holds a fixed snapshot.
            var report = new SystemCloseOutReport
            {
                Number = closeOut.Number,
                Company = companyRepository.Get(),
                BusinessDay = closeOut.BusinessDay,
                OpenDate = closeOut.OpenDate,
                OpenerUser = closeOut.OpenerUser?.Name,
                CloseDate = closeOut.CloseDate,
                CloserUser = closeOut.CloserUser?.Name,
                PrintDate = SystemTime.NowTruncToSeconds(),
                PrintUser = user.Name,
                PrintFamilySales = workplace.IncludeFamilySalesInSystemCloseOut,
                PrintProductSales = workplace.IncludeProductSalesInSystemCloseOut,
                PrintProductReturns = workplace.IncludeProductReturnsInSystemCloseOut,
                PrintUserSales = workplace.IncludeUserSalesInSystemCloseOut,
                PrintTableCompanionsSummary = workplace.IncludeTableCompanionsSummaryInSystemCloseOut,
                PrintInvitationsByUser = workplace.IncludeInvitationsByUserInSystemCloseOut,
                PrintSalesBySaleCenter = workplace.IncludeSalesBySaleCenterInSystemCloseOut,
                PrintCancellationsByUser = workplace.IncludeCancellationsByUserInSystemCloseOut,
                PrintUserPayments = workplace.IncludeUserPaymentsInSystemCloseOut,
                PrintTipPayments = workplace.IncludeTipsByPaymentMethodInSystemCloseOut,
                PrintPendingOperations = workplace.IncludePendingOperationsInSystemCloseOut,
                PrintDeliveryPersonsStatus = workplace.IncludeDeliveryPersonsStatusInSystemCloseOut,
                PrintPaymentMethodBalance = workplace.IncludeDiscrepancyAmountInSystemCloseOut,
                Taxes = dao.GetSystemTaxEntries(workplace, from, to).ToArray(),
                DocumentSummaries = dao.GetSystemDocumentsSummary(workplace, from, to).ToArray(),
                InvoicePayments = dao.GetInvoicePaymentAccountEntries(workplace, from, to).ToArray(),
                DeliveryNotePayments = dao.GetDeliveryNotesPaymentAccountEntries(workplace, from, to).ToArray(),
                TicketPayments = dao.GetTicketPaymentAccountEntries(workplace, from, to).ToArray(),
                SalesOrderPayments = dao.GetSalesOrderPaymentAccountEntries(workplace, from, to).ToArray(),
                CashTransactions = dao.GetCashTransactions(workplace, from, to).ToArray(),
                ProductReturns = dao.GetProductReturns(workplace, from, to).ToArray(),
                UserSales = dao.GetUserSales(workplace, from, to).ToArray(),
                UserPayments = dao.GetUserPayments(workplace, from, to).ToArray(),
                TableCompanionSummaries = dao.GetTableCompanionSummaries(workplace, from, to).ToArray(),
                InvitationsByUser = dao.GetInvitationsByUser(workplace, from, to).ToArray(),
                CancellationsByUser = dao.GetCancellationsByUser(workplace, from, to).ToArray(),
                SalesBySaleCenter = dao.GetSalesBySaleCenter(workplace, from, to).ToArray(),
                Tips = dao.GetTipAccountEntries(workplace, from, to).ToArray()
            };
            // Product sales also take the close-out's business day besides the date window; they,
            // pending operations and delivery-person status go in through setters rather than the
            // initializer.
            report.SetProductSales(dao.GetProductSales(workplace, closeOut.BusinessDay, from, to).ToArray());
            // Pending operations are queried by workplace only, with no date window.
            report.SetPendingOperations(dao.GetPendingOperationsEntries(workplace).ToArray());
            report.SetDeliveryPersonsStatus(dao.GetDeliveryPersonsStatus(workplace, from, to).ToArray());
            return report;
        }

        /// <summary>
        /// Shared builder for the three till reports. The caller chooses the window start, and the
        /// end is fixed once as now truncated to seconds, so EndDate and ReportDate are the same
        /// instant and every DAO query uses the same bounds.
        /// </summary>
        private BalanceReport Generate(PosBase master, User user, DateTime from, PaymentMethodBalance[] balances)
        {
            var to = SystemTime.NowTruncToSeconds();
            // The till's own report options decide which sections print, not the workplace's
            // close-out settings.
            var options = master.ReportOptions;
            // UserName and CloserUser are both the calling user, and OpenerUser is null when the
            // till has no opener. InitialAmount, CashdrawerAmount and TipsPendingToExtract are
            // read from the till as it stands, not from the DAO.
            var report = new BalanceReport
            {
                Company = companyRepository.Get(),
                BeginDate = from,
                EndDate = to,
                InitialAmount = master.InitialAmount,
                SessionDate = master.GetBusinessDay(),
                ReportDate = to,
                UserName = user.Name,
                PosName = master.Name,
                OpenerUser = master.OpenerUser?.Name,
                CloserUser = user.Name,
                PrintProductSales = options.IncludeProductSales,
                PrintUserSales = options.IncludeUserSales,
                PrintFamilySales = options.IncludeFamilySales,
                PrintTableCompanionsSummary = options.IncludeTableCompanionsSummary,
                PrintInvitationsByUser = options.IncludeInvitationsByUser,
                PrintSalesBySaleCenter = options.IncludeSaleCenterSales,
                PrintCancellationsByUser = options.IncludeCancellationsByUser,
                PrintProductReturns = options.IncludeProductReturns,
                PrintUserPayments = options.IncludeUserPayments,
                PrintTipPayments = options.IncludePaymentTips,
                PrintPendingOperations = options.IncludePendingOperations,
                PrintPaymentMethodBalance = options.IncludeDiscrepancyAmount,
                PrintVerificationCode = options.IncludeVerificationCode,
                PrintDeliveryPersonsStatus = options.IncludeDeliveryPersonsStatus,
                PaymentMethodBalances = balances,
                TotalTaxes = dao.GetTotalTaxesAccountEntry(master, from, to),
                TotalSales = dao.GetTotalSalesAccountEntry(master, from, to),
                TotalRefunds = dao.GetTotalRefundsAccountEntry(master, from, to),
                TotalInvoices = dao.GetTotalInvoicesAccountEntry(master, from, to),
                TotalDeliveryNotes = dao.GetTotalDeliveryNotesAccountEntry(master, from, to),
                TotalSalesOrders = dao.GetTotalSalesOrdersAccountEntry(master, from, to),
                CashdrawerAmount = master.CurrentAmount,
                TipsPendingToExtract = master.TipsPendingToExtract
            };
            // The DAO results are handed to the Add methods as returned; only pending operations
            // and delivery-person status are turned into arrays first.
            report.AddInvoices(dao.GetInvoicePaymentAccountEntries(master, from, to));
            report.AddDeliveryNotes(dao.GetDeliveryNotesPaymentAccountEntries(master, from, to));
            report.AddTickets(dao.GetTicketPaymentAccountEntries(master, from, to));
            report.AddSalesOrders(dao.GetSalesOrderPaymentAccountEntries(master, from, to));
            report.AddTips(dao.GetTipAccountEntries(master, from, to));
            report.AddTransactions(dao.GetCashTransactions(master, from, to));
            report.AddProductSales(dao.GetProductSales(master, from, to));
            report.AddProductReturns(dao.GetProductReturns(master, from, to));
            report.AddUserSales(dao.GetUserSales(master, from, to));
            report.AddUserPayments(dao.GetUserPayments(master, from, to));
            report.AddTableCompanionSummaries(dao.GetTableCompanionSummaries(master, from, to));
            report.AddInvitationsByUser(dao.GetInvitationsByUser(master, from, to));
            report.AddCancellationsByUser(dao.GetCancellationsByUser(master, from, to));
            report.AddSalesBySaleCenter(dao.GetSalesBySaleCenter(master, from, to));
            // Pending operations are looked up for the till alone, with no window, unlike every
            // other section.
            report.AddPendingOperations(dao.GetPendingOperations(master).ToArray());
            report.AddDeliveryPersonsStatus(dao.GetDeliveryPersonsStatus(master, from, to).ToArray());
            return report;
        }
    }
}
