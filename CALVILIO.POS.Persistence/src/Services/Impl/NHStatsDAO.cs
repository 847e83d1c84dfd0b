/*
 * Builds a dashboard snapshot of the point-of-sale system: sales, payments, cash, occupancy, user
 * activity, attendance and stock figures. GetStats loads the server settings and the workplace
 * once, then calls each getter inside the notification factory's initializer. Most getters run
 * their own query against the current NHibernate session or a named query, often bounded by the
 * opening date of the latest system close-out, which StartTimeToGetStatsFrom looks up again on
 * every call. Stock and attendance figures are only queried when their modules are enabled in the
 * server settings; otherwise empty arrays are sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Infrastructure.System;
using NHibernate.Linq;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    /// <summary>
    /// Each public getter returns a fresh array and holds no state between calls, so getters can
    /// also be called on their own outside GetStats.
    /// </summary>
    public class NHStatsDAO : IStatsDAO
    {
        private readonly ITicketRepository ticketRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly ICompanyRepository companyRepository;
        private readonly IPosRepository posRepository;
        private readonly IQueryProvider queryProvider;
        private readonly INotificationFactory notificationFactory;
        /// <summary>
        /// Read on every GetStats call, so module switches take effect on the next snapshot without
        /// a restart.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> serverSettingsStore;
        private readonly IBalanceReportDAO balanceReportDao;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IDocumentBuilder documentBuilder;
        private readonly CALVILIO.POS.Common.Localization.IDefaultApplicationLanguageStore languageStore;
        private readonly IEscPosTemplateConfigurationRepository templateConfigurationRepository;

        /// <summary>
        /// Stores the injected collaborators only; no query runs until a getter is called.
        /// </summary>
        public NHStatsDAO(ITicketRepository ticketRepository, ISaleCenterRepository saleCenterRepository,
           ICompanyRepository companyRepository, IPosRepository posRepository, IQueryProvider queryProvider,
            INotificationFactory notificationFactory, IBalanceReportDAO balanceReportDao, IObjectPersister<ServerSettings> serverSettingsStore,
            IWorkplaceRepository workplaceRepository, IDocumentBuilder documentBuilder,
            IDefaultApplicationLanguageStore languageStore, IEscPosTemplateConfigurationRepository templateConfigurationRepository)
        {
            this.ticketRepository = ticketRepository;
            this.queryProvider = queryProvider;
            this.notificationFactory = notificationFactory;
            this.serverSettingsStore = serverSettingsStore;
            this.workplaceRepository = workplaceRepository;
            this.documentBuilder = documentBuilder;
            this.languageStore = languageStore;
            this.templateConfigurationRepository = templateConfigurationRepository;
            this.balanceReportDao = balanceReportDao;
            this.posRepository = posRepository;
            this.companyRepository = companyRepository;
            this.saleCenterRepository = saleCenterRepository;
        }

        public StatusNotification GetStats()
        {
            // Settings and workplace are read before the factory runs so every section in one
            // snapshot sees the same module flags and configuration.
            ServerSettings serverSettings = serverSettingsStore.Load();
            bool hasStock = serverSettings.EnableStockModule;
            bool hasAttendance = serverSettings.EnableAttendanceModule;
            var workplace = workplaceRepository.Get();
            // Previews are produced only when both the integration is enabled and its preview
            // option is set; GetPreviewAsBase64 returns an empty string otherwise.
            var sendTicketPreview = workplace.MyAgoraConfiguration.Enabled && workplace.MyAgoraConfiguration.SendTicketPreview;

            // All section values are computed inside this initializer, each with its own database
            // round trip, so one snapshot issues many queries in sequence.
            return notificationFactory.Create<StatusNotification>(x =>
                {
                    x.Stats = new Stats
                        {
                            CashTransactions = GetCashTransactions(),
                            Company = GetCompany(),
                            GenerationDateTime = SystemTime.Now(),
                            OccupancyRates = GetOccupacyRates(),
                            PointsOfSale = GetPointOfSales(),
                            TopProducts = GetTopProducts(),
                            MajorGroupSales = GetMajorGroupSales(),
                            DailySales = GetDailySales(),
                            MonthlySales = GetMonthlySales(),
                            HourlySales = GetHourlySales(),
                            PendingAmounts = GetPendingAmounts(),
                            TableCompanionsSummary = GetTableCompanionsSummary(workplace),
                            PurchaseOrdersSummary = hasStock ? GetPurchaseOrdersSummary() : new PurchaseOrderStats[0],
                            IncomingDeliveryNotesSummary = hasStock ? GetIncomingDeliveryNotesSummary() : new IncomingDeliveryNoteStats[0],
                            LowStocks = hasStock ? GetTop20LowStocks() : new LowStocksStats[0],
                            WarehouseValues = hasStock ? GetWarehouseValue() : new WarehouseStockValueStats[0],
                            UserStats = GetUserActivity(workplace),
                            OpenedTicketStats = GetOpenedTicketStats(sendTicketPreview),
                            CashControlStats = GetCashControlStats(),
                            AttendanceStats = hasAttendance? GetAttendanceStats() : new AttendanceStats[0],
                            PaymentMethodStats = GetPaymentMethodStats()
                        };
                });
        }

        /// <summary>
        /// Totals the collected amount per payment method since the current stats start time;
        /// Amount is paid minus change, so a payment of 50 with 7.5 change counts as 42.5.
        /// </summary>
        public PaymentMethodStats[] GetPaymentMethodStats()
        {
            // AliasToBean copies each column alias onto the property with the same name, so the
            // aliases in this SQL must match the PaymentMethodStats property names.
            var results = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select pm.Name as MethodName, count(dp.Id) as PaymentCount, sum(dp.PaidAmount - dp.ChangeAmount) as Amount
from
	DocumentPayment dp 
	inner join PaymentMethod pm on dp.MethodId = pm.Id
where
	Date >= :startDate
group by
	pm.Name")
                .SetParameter("startDate", StartTimeToGetStatsFrom())
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<PaymentMethodStats>())
                .List<PaymentMethodStats>();
            return results.ToArray();
        }

        /// <summary>
        /// Lists only points of sale that both allow cash transactions and have cash control
        /// enabled, filtered in memory after FindAll.
        /// </summary>
        public CashControlStats[] GetCashControlStats()
        {
            return posRepository.FindAll()
                .Where(pos => pos.AllowCashTransactions && pos.CashControl.Enabled)
                .Select(pos => new CashControlStats
                                {
                                    Id = pos.Id,
                                    CurrentAmount = pos.CurrentAmount,
                                    Name = pos.Name
                                }).ToArray();
        }

        /// <summary>
        /// Each opened ticket becomes one entry; with previews on, each entry also loads its full
        /// ticket and renders a receipt, so the cost grows with the number of open tickets.
        /// </summary>
        public OpenedTicketStats[] GetOpenedTicketStats(bool sendTicketPreview)
        {
            return ticketRepository.FindOpened().Select(
                opt => new OpenedTicketStats
                    {
                        Id = opt.Id,
                        SaleCenterId = opt.SaleCenterId,
                        SaleCenterName = opt.SaleCenterName,
                        FriendlyName = Format(opt.SaleCenterName, opt.SaleLocationName, opt.FriendlyName),
                        NetAmount = opt.NetAmount,
                        PendingAmount = opt.PendingAmount,
                        PreviewAsBase64 = GetPreviewAsBase64(opt, sendTicketPreview)
                    }).ToArray();
        }

        /// <summary>
        /// Renders an opened ticket as receipt text with the company-less receipt template in the
        /// default language, then returns its UTF-8 bytes as Base64.
        /// </summary>
        private string GetPreviewAsBase64(OpenTicket opt, bool sendTicketPreview)
        {
            if (!sendTicketPreview)
                return string.Empty;

            var ticket = ticketRepository.GetForReadOnly(opt.Id);
            var language = languageStore.GetDefaultLanguageCode();
            var template = new EscPosTemplate
            {
                LanguageCode = language,
                Configuration = templateConfigurationRepository.FindById(DefaultPrintTemplates.ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_ID)
            };
            // The not-paid marker is switched off in the template before the content is built, so
            // the preview is printed without it.
            template.Parameters.ShowTicketNotPaid = false;

            // The print data is built with empty major groups, empty sale formats and null QR
            // data, so the preview carries only the ticket itself.
            var data = new TicketPrintData(ticket, template, false, Array.Empty<MajorGroupInTicketPrintData>(), x => x.Id, x => String.Empty, Enumerable.Empty<SaleFormatPrintDetail>(), QRPrintData.Null, false, string.Empty, QRPrintData.Null, QRPrintData.Null);
            var ticketContent =documentBuilder.BuildFromContent(template.BuildContent(), language, new DocumentDataSource("data", data));

            return Convert.ToBase64String(Encoding.UTF8.GetBytes(ticketContent));
        }

        /// <summary>
        /// Chooses a display name from the ticket's names: an empty friendly name gives "center
        /// location", a purely numeric one gives "center location/number", for example "Bar", "5",
        /// "12" becomes "Bar 5/12", and any other friendly name replaces the location name.
        /// </summary>
        private static string Format(string saleCenterName, string saleLocationName, string friendlyName)
        {
            if (String.IsNullOrEmpty(friendlyName))
                return String.Format("{0} {1}", saleCenterName, saleLocationName);

            // The pattern anchors both ends, so "12" matches while "12A" or " 12" fall through to
            // the last format.
            if (Regex.IsMatch(friendlyName, "^\\d+$"))
                return String.Format("{0} {1}/{2}", saleCenterName, saleLocationName, friendlyName);

            return String.Format("{0} {1} ", saleCenterName, friendlyName);
        }

        /// <summary>
        /// Merges per-user figures from the balance report with first and last activity from the
        /// audit log, all over the window from the stats start time to now.
        /// </summary>
        private UserStats[] GetUserActivity(Workplace workplace)
        {
            var from = StartTimeToGetStatsFrom();
            var to = SystemTime.NowTruncToSeconds();

            var invitations =
                balanceReportDao.GetInvitationsByUser(workplace, from, to);

            var sales = balanceReportDao.GetUserSales(workplace, from, to);

            var discounts = balanceReportDao.GetDiscountsByUser(workplace, from, to);

            var cancellations = balanceReportDao.GetCancellationsByUser(workplace, from, to);

            // The user list comes from GetUserStats, so only users with audit events since the
            // start time appear; sales, invitations, discounts or cancellations of a user without
            // such events are dropped.
            return GetUserStats(from).Select(
                x =>
                {
                    // Sales rows are matched by their Name while the other reports are matched by
                    // User; all matching is by name, and FirstOrDefault keeps the first row when
                    // two rows share a name.
                    var sale = sales.FirstOrDefault(s => s.Name == x.User);
                    var invitation = invitations.FirstOrDefault(i => i.User == x.User);
                    var discount = discounts.FirstOrDefault(d => d.User == x.User);
                    var cancellation = cancellations.FirstOrDefault(c => c.User == x.User);

                    return new UserStats
                                {
                                    User = x.User,
                                    FirstActivity = x.FirstActivity,
                                    LastActivity = x.LastActivity,

                                    CancellationCount = sale == null ? 0 : sale.CancellationCount,

                                    InvitationsCount = invitation == null ? 0 : invitation.Operations,
                                    InvitationsQuantity = invitation == null ? 0 : invitation.Quantity,
                                    InvitationsTotal = invitation == null ? 0 : invitation.Total,

                                    SalesNetAmount = sale == null ? 0 : sale.NetAmount,
                                    RefundCount = sale == null ? 0 : sale.RefundCount,
                                    SalesCount = sale == null ? 0 : sale.SalesCount,
                                    DiscountsCount = discount == null ? 0 : discount.Operations,
                                    DiscountsTotal = discount == null ? 0 : discount.Total,
                                    LineCancellationsCount = cancellation == null ? 0 : cancellation.Operations,
                                    LineCancellationsQuantity = cancellation == null ? 0 : cancellation.Quantity,
                                    LineCancellationsTotal = cancellation == null ? 0 : cancellation.Total,
                                };
                }).ToArray();
        }

        /// <summary>
        /// Returns the working periods of the latest close-out's business day, ordered by clock-in
        /// time, one row per period rather than per user.
        /// </summary>
        public AttendanceStats[] GetAttendanceStats()
        {
            var results = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	u.Name ""User"",
	w.ClockInWhen ""In"",
	w.ClockOutWhen ""Out"",
	w.WorkedHours ""WorkedHours""
from 
	WorkingPeriod w
	inner join ""User"" u on w.UserId = u.Id
where
	w.""BusinessDay"" = :businessDay
order by 
	w.ClockInWhen
")
                    .SetParameter("businessDay", BusinessDayToGetStats())
                    .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<AttendanceStats>())
                    .List<AttendanceStats>();
            return results.ToArray();
        }

        /// <summary>
        /// Groups audit events since the given time by user name to get each user's earliest and
        /// latest event time; users with no events in the window are absent.
        /// </summary>
        public UserStats[] GetUserStats(DateTime from)
        {
            var results = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	u.Name ""User"",
	Min(e.""Time"") ""FirstActivity"",
	Max(e.""Time"") ""LastActivity""
from 
	AuditEvent e
	inner join ""User"" u on e.UserId = u.Id
where
	e.""Time"" >= :from
group by 
	u.Name
")
                .SetParameter("from", from)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<UserStats>())
                .List<UserStats>();
            return results.ToArray();
        }

        /// <summary>
        /// The two labels are localized before binding, so the named query returns them as row
        /// descriptions in the current language.
        /// </summary>
        public PendingAmountStats[] GetPendingAmounts()
        {
            string descriptionDeliveryNotes = Localize.Text(CALVILIO.POS.Common.Localization.Res.Doc.STATS_PENDING_AMOUNT_DELIVERY_NOTES_LABEL);
            string descriptionSalesOrders = Localize.Text(CALVILIO.POS.Common.Localization.Res.Doc.STATS_PENDING_AMOUNT_SALES_ORDER_LABEL);
            var results = queryProvider
                .GetNamedQuery("StatsPendingAmount")
                .SetParameter("descriptionDeliveryNotes", descriptionDeliveryNotes)
                .SetParameter("descriptionSalesOrders", descriptionSalesOrders)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<PendingAmountStats>())
                .List<PendingAmountStats>();
            return results.ToArray();
        }

        /// <summary>
        /// The lower bound is today minus 61 days, so the result covers the last 61 business days
        /// plus today, one entry per business day that has invoices, summing net amounts.
        /// </summary>
        public DaySalesStats[] GetDailySales()
        {
            var now = SystemTime.Today().AddDays(-60 - 1);
            return UnitOfWork.CurrentSession.Query<Invoice>()
                .Where(x => x.BusinessDay >= now)
                .GroupBy(x => x.BusinessDay)
                .Select(x => new DaySalesStats
                                {
                                    Day = x.Key,
                                    Amount = x.Sum(z => z.Amount.Net)
                                }).ToArray();
        }

        /// <summary>
        /// Hourly figures use the window from the stats start time to now, truncated to seconds.
        /// </summary>
        public HourSalesStats[] GetHourlySales()
        {
            var now = SystemTime.NowTruncToSeconds();
            var results = queryProvider
                .GetNamedQuery("StatsHourlySales")
                .SetParameter("from", StartTimeToGetStatsFrom())
                .SetParameter("now", now)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<HourSalesStats>())
                .List<HourSalesStats>();
            return results.ToArray();
        }

        /// <summary>
        /// Purchase orders due for delivery today with a status other than 0; the reported Status
        /// is the stored value minus one, so a stored 1 is reported as 0.
        /// </summary>
        public virtual PurchaseOrderStats[] GetPurchaseOrdersSummary()
        {
            var today = SystemTime.Now().Date;

            // Grouping includes p.Id so orders sharing the same series, number and supplier still
            // produce separate rows, and NumberOfLines counts the lines of each order; orders
            // without lines drop out through the inner join.
            var results = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	p.Serie + '-' + cast(p.Number as nvarchar) ""Document"",
	count(l.Id) ""NumberOfLines"",
	(p.Status - 1) ""Status"",
	p.SupplierFiscalName ""Supplier"",
	w.Name ""Warehouse"", 
	p.Gross ""Total""
from 
	PurchaseOrder p 
	inner join PurchaseOrderLine l on l.PurchaseOrderId = p.Id
	inner join Warehouse w on w.Id = p.WarehouseId	
where 
	p.DeliveryDate is not null and
	p.DeliveryDate = :date and
	p.Status <> 0
group by
	p.Serie,
	p.Number,
	p.Status,
	p.SupplierFiscalName,
	w.Name,
	p.Gross,
	p.Id")
                .SetParameter("date", today)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(PurchaseOrderStats)))
                .List<PurchaseOrderStats>();

            return results.ToArray();
        }

        /// <summary>
        /// Incoming delivery notes dated today, one row per note with its line count; notes without
        /// lines or without a matching warehouse are not returned.
        /// </summary>
        public virtual IncomingDeliveryNoteStats[] GetIncomingDeliveryNotesSummary()
        {
            var today = SystemTime.Now().Date;

            var results = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	i.Serie + '-' + cast(i.Number as nvarchar) ""Document"",
	count(l.Id) ""NumberOfLines"",
	i.SupplierFiscalName ""Supplier"",
	w.Name ""Warehouse"", 
	i.Gross ""Total""
from 
	IncomingDeliveryNote i 
	inner join IncomingDeliveryNoteLine l on l.IncomingDeliveryNoteId = i.Id
	inner join Warehouse w on w.Id = i.WarehouseId	
where 
	i.""Date"" = :date
group by
	i.Serie,
	i.Number,
	i.SupplierFiscalName,
	w.Name,
	i.Gross,
	i.Id")
                .SetParameter("date", today)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean(typeof(IncomingDeliveryNoteStats)))
                .List<IncomingDeliveryNoteStats>();

            return results.ToArray();
        }

        /// <summary>
        /// Converts the balance report's per-sale-center companion figures and, when there is more
        /// than one center, appends a "Total" row.
        /// </summary>
        private TableCompanionStats[] GetTableCompanionsSummary(Workplace workplace)
        {
            List<TableCompanionStats> summaries = balanceReportDao.GetTableCompanionSummaries(workplace, StartTimeToGetStatsFrom(), SystemTime.Now())
                .Select(x => new TableCompanionStats { AvgTableCompanionNetAmount = x.AvgTableCompanionNetAmount, SaleCenter = x.SaleCenter, TableCompanionCount = x.TableCompanionCount }).ToList();
            if (summaries.Count > 1)
            {
                int tableCompanionTotal = summaries.Sum(x => x.TableCompanionCount);
                // The total average is weighted by companion count: 10 companions at 20 and 30 at
                // 10 give (200 + 300) / 40 = 12.5, not the plain mean of 15.
                decimal avgNetAmount = summaries.Sum(x=>x.AvgTableCompanionNetAmount*x.TableCompanionCount);
                // The zero check keeps the division from failing when every center reports no
                // companions.
                summaries.Add(new TableCompanionStats { SaleCenter = "Total", TableCompanionCount = tableCompanionTotal, AvgTableCompanionNetAmount = tableCompanionTotal == 0 ? 0 : avgNetAmount / tableCompanionTotal});
            }
            return summaries.ToArray();
        }

        /// <summary>
        /// AddMonths(-23) and then day 1 gives the first day of the month 23 months back, so the
        /// query spans 24 calendar months including the current one.
        /// </summary>
        public MonthSalesStats[] GetMonthlySales()
        {
            var now = SystemTime.Today().AddMonths(-24 + 1);
            now = new DateTime(now.Year, now.Month, 1);
            var results = queryProvider
                .GetNamedQuery("StatsMonthlySales")
                .SetParameter("from", now)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<MonthSalesStats>())
                .List<MonthSalesStats>();
            return results.ToArray();
        }

        /// <summary>
        /// Only the tax identifier and fiscal name of the company are exposed.
        /// </summary>
        private CompanyStats GetCompany()
        {
            var company = companyRepository.Get();
            return new CompanyStats { Cif = company.Cif, FiscalName = company.FiscalName };
        }

        /// <summary>
        /// For each sale center, counts its open tickets as locations in use and sums their pending
        /// amounts, then adds a "Total" row across all centers.
        /// </summary>
        public OccupancyRateStats[] GetOccupacyRates()
        {
            var allSaleCenters = this.saleCenterRepository.FindAll();
            // Opened tickets are fetched once and filtered per center in memory, so the result is
            // enumerated again for every center.
            var ticket = ticketRepository.FindOpened();

            var occupancyRateStats = new List<OccupancyRateStats>();
            foreach (var saleCenter in allSaleCenters)
            {
                var stat = new OccupancyRateStats
                               {
                                   SaleCenter = saleCenter.Name,
                                   InUse = ticket.Count(x => x.SaleCenterId == saleCenter.Id),
                                   Locations = saleCenter.Locations.Count(),
                                   PendingAmount = ticket.Where(x => x.SaleCenterId == saleCenter.Id).Sum(x => x.PendingAmount)
                               };
                // Percentage is in use over locations times 100: 3 open tickets on 12 locations
                // gives 300 / 12 = 25; a center with no locations reports 0 instead of dividing by
                // zero.
                stat.Percentage = stat.Locations == 0 ? 0 : (decimal)(100 * stat.InUse) / stat.Locations;
                occupancyRateStats.Add(stat);
            }

            // The total row is computed from the summed counts, not by averaging the center
            // percentages, so larger centers weigh more.
            var totalStat = new OccupancyRateStats
                               {
                                   SaleCenter = "Total",
                                   InUse = occupancyRateStats.Sum(x => x.InUse),
                                   Locations = occupancyRateStats.Sum(x => x.Locations),
                                   PendingAmount = occupancyRateStats.Sum(x => x.PendingAmount)
                               };
            totalStat.Percentage = totalStat.Locations == 0 ? 0 : (decimal)(100 * totalStat.InUse) / totalStat.Locations;
            occupancyRateStats.Add(totalStat);

            return occupancyRateStats.ToArray();
        }

        /// <summary>
        /// Lists every cash transaction since the stats start time with its point of sale, user,
        /// amount, provider and description.
        /// </summary>
        public CashTransactionStats[] GetCashTransactions()
        {
            var from = StartTimeToGetStatsFrom();
            return UnitOfWork.CurrentSession.Query<CashTransaction>()
                .Where(x => x.Date >= from)
                .Select(x => new CashTransactionStats
                                {
                                    PointOfSale = x.Pos.Name,
                                    User = x.User.Name,
                                    DateTime = x.Date,
                                    Amount = x.Amount,
                                    Provider = x.Provider,
                                    Description = x.Description
                                }).ToArray();
        }

        /// <summary>
        /// Finds the system close-out with the highest number and returns its open date, which
        /// marks the start of the current stats window.
        /// </summary>
        private DateTime StartTimeToGetStatsFrom()
        {
            var lastSystemCloseOut = UnitOfWork.CurrentSession
                .QueryOver<SystemCloseOut>()
                .OrderBy(x => x.Number).Desc
                .Take(1)
                .SingleOrDefault();

            // With no close-out yet, the start lies a year in the future, so the ">= from" filters
            // in the callers select no rows.
            return lastSystemCloseOut == null ?
                SystemTime.NowTruncToSeconds().AddYears(1) :
                lastSystemCloseOut.OpenDate;
        }

        /// <summary>
        /// Same lookup as StartTimeToGetStatsFrom but returns the business day of the latest
        /// close-out, used to pick the attendance day.
        /// </summary>
        DateTime BusinessDayToGetStats()
        {
            var lastSystemCloseOut = UnitOfWork.CurrentSession
                .QueryOver<SystemCloseOut>()
                .OrderBy(x => x.Number).Desc
                .Take(1)
                .SingleOrDefault();

            return lastSystemCloseOut == null ?
                SystemTime.NowTruncToSeconds().AddYears(1) :
                lastSystemCloseOut.BusinessDay;
        }


        /// <summary>
        /// Today's date without time is bound as the query's date parameter.
        /// </summary>
        public virtual LowStocksStats[] GetTop20LowStocks()
        {
            var today = SystemTime.Now().Date;
            var results = queryProvider.GetNamedQuery("StatsTop20LowStocks")
                .SetParameter("date", today)
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<LowStocksStats>())
                .List<LowStocksStats>();
            return results.ToArray();
        }

        /// <summary>
        /// Takes no parameters, so the values are not tied to the stats window.
        /// </summary>
        public virtual WarehouseStockValueStats[] GetWarehouseValue()
        {
            var results = queryProvider.GetNamedQuery("StatsWarehouseValue")
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<WarehouseStockValueStats>())
                .List<WarehouseStockValueStats>();
            return results.ToArray();
        }

        /// <summary>
        /// Top products and major group sales both bind the stats start time as lastTime.
        /// </summary>
        public ProductStats[] GetTopProducts()
        {
            var results = queryProvider
                .GetNamedQuery("StatsTopProducts")
                .SetParameter("lastTime", StartTimeToGetStatsFrom())
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<ProductStats>())
                .List<ProductStats>();
            return results.ToArray();
        }

        public virtual MajorGroupSalesStats[] GetMajorGroupSales()
        {
            var results = queryProvider
                .GetNamedQuery("StatsMajorGroup")
                .SetParameter("lastTime", StartTimeToGetStatsFrom())
                .SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<MajorGroupSalesStats>())
                .List<MajorGroupSalesStats>();
            return results.ToArray();
        }

        /// <summary>
        /// Only points of sale that allow cash transactions and are not slaves are reported; each
        /// one with an open day gets live figures, the others get their last close-out.
        /// </summary>
        public PointOfSaleStats[] GetPointOfSales()
        {
            return this.posRepository.FindAll().Where(pos => pos.AllowCashTransactions)
                .Where(pos=> pos.IsSlave == false)
                .Select(pos => pos.IsDayOpened ? StatsForOpenedPos(pos) : StatsForClosedPos(pos)).ToArray();
        }

        /// <summary>
        /// Figures for an open day run from the open date to now; closing fields stay null, and
        /// BusinessDay is set only while the day is open.
        /// </summary>
        private static PointOfSaleStats StatsForOpenedPos(PosBase pos) => new PointOfSaleStats
        {
            BusinessDay = pos.IsDayOpened ? pos.GetBusinessDay() : (DateTime?)null,
            ClosedAmount = null,
            ClosedAt = null,
            ClosedBy = null,
            CurrentAmount = pos.CurrentAmount,
            DiscrepancyAmount = null,
            InitialAmount = pos.InitialAmount,
            Name = pos.Name,
            OpenAt = pos.OpenDate,
            OpenBy = pos.OpenerUser.Name,
            TicketCount = GetTicketCount(pos, pos.OpenDate.Value, SystemTime.Now()),
            TotalSales = GetTotalSales(pos, pos.OpenDate.Value, SystemTime.Now()),
        };

        /// <summary>
        /// Takes the most recent close-out of this point of sale by close date; a point of sale
        /// never closed yields an entry holding only its name.
        /// </summary>
        private static PointOfSaleStats StatsForClosedPos(PosBase pos)
        {
            PosCloseOut lastClose = UnitOfWork.CurrentSession
                                        .Query<PosCloseOut>()
                                        .Where(x => x.Pos == pos)
                                        .OrderByDescending(x => x.CloseDate)
                                        .FirstOrDefault();

            if (lastClose == null)
                return new PointOfSaleStats { Name = pos.Name };

            // Current amount is the expected cash at close, and ticket count and sales cover the
            // closed session from its open date to its close date.
            return new PointOfSaleStats
            {
                BusinessDay = lastClose.BusinessDay,
                ClosedAmount = lastClose.CashActualEndAmount,
                ClosedAt = lastClose.CloseDate,
                ClosedBy = lastClose.CloserUser.Name,
                CurrentAmount = lastClose.CashExpectedEndAmount,
                DiscrepancyAmount = lastClose.CashDiscrepancyAmount,
                InitialAmount = lastClose.CashInitialAmount,
                Name = pos.Name,
                OpenAt = lastClose.OpenDate,
                OpenBy = lastClose.OpenerUser.Name,
                TicketCount = GetTicketCount(pos, lastClose.OpenDate, lastClose.CloseDate),
                TotalSales = GetTotalSales(pos, lastClose.OpenDate, lastClose.CloseDate),
            };
        }

        /// <summary>
        /// Counts invoices of the point of sale whose creation date lies in the window, with both
        /// ends included.
        /// </summary>
        private static int GetTicketCount(PosBase pos, DateTime from, DateTime to)
        {
            return UnitOfWork.CurrentSession.Query<Invoice>()
                .Count(x => x.Pos == pos && x.CreationDate >= from && x.CreationDate <= to);
        }

        /// <summary>
        /// Sums the net amount of the same invoices as GetTicketCount through a projection, so only
        /// the total is read from the database.
        /// </summary>
        private static decimal GetTotalSales(PosBase pos, DateTime from, DateTime to)
        {
            return UnitOfWork.CurrentSession.QueryOver<Invoice>()
                .Where(x => x.Pos == pos && x.CreationDate >= from && x.CreationDate <= to)
                .SelectList(lst => lst.SelectSum(x => x.Amount.Net))
                .SingleOrDefault<decimal>();
        }
    }
}
