/*
 * Builds the data-transfer objects for the point-of-sale reports. Each public method runs one or
 * two IReportDAO queries over a from/to range, copies the returned rows into arrays and adds a
 * header. Reports filtered by terminal group ids pass those ids to the DAO and then to
 * GetCompanyInfo. GetCompanyInfo loads every group from the group repository and picks one of the
 * CompanyInfo factories by how much of each workplace the selection covers. Stock, lot, login and
 * supplier-side reports skip that step and copy the company's names and Cif from the company
 * repository. The static GetCompanyInfo overload takes the full group list as an argument, so the
 * header choice can be worked out without any repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Common;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Services.Impl
{
    public partial class ReportService : IReportService
    {
        /// <summary>
        /// Pairs a header caption with an optional block of detail lines for group-filtered
        /// reports, and the report methods copy the two values into CompanyDescription and
        /// CompanyDetails. When Details has several lines, they are separated by CRLF, so a
        /// renderer showing it as text gets one entry per line.
        /// </summary>
        public class CompanyInfo
        {
            /// <summary>
            /// The constructor is private, so instances come only from the factory methods below.
            /// Each factory sets both properties, and Details is never null.
            /// </summary>
            private CompanyInfo()
            {
            }

            /// <summary>
            /// Holds a localized caption, a workplace name or the company's fiscal name, depending
            /// on which factory built the instance; only the factories in this class can set it.
            /// </summary>
            public string Description { get; private set; }

            /// <summary>
            /// Empty for the all-workplaces header and for a single fully covered workplace.
            /// Otherwise it holds CRLF-joined workplace or group lines, or the company's business
            /// name for the company-wide factory.
            /// </summary>
            public string Details { get; private set; }

            public static CompanyInfo ForAllWorkplaces()
            {
                // The all-workplaces header has a localized caption and empty Details.
                return new CompanyInfo
                {
                    Description = Localize.Text(CALVILIO.POS.Common.Localization.Res.Doc.RPT_ALL_WORKPLACES),
                    Details = string.Empty
                };
            }

            /// <summary>
            /// Chosen when exactly one workplace appears in the selection and all of its groups are
            /// selected, so the name alone describes the scope and no group lines are needed. A
            /// null workplace throws NullReferenceException when workplace.Name is read.
            /// </summary>
            public static CompanyInfo ForWorkplace(Workplace workplace)
            {
                return new CompanyInfo
                {
                    Description = workplace.Name,
                    Details = string.Empty
                };
            }

            /// <summary>
            /// Chosen when the selection touches one workplace but not all of its groups. Details
            /// lists the selected group names in the order of selectedPosGroups, with a repeated
            /// line when the caller asked for the same id twice.
            /// </summary>
            public static CompanyInfo ForPartialWorkplace(Workplace workplace, IEnumerable<PosGroup> selectedPosGroups)
            {
                var ci = new CompanyInfo();
                // The workplace name is handed to Localize.Text together with the resource key, so
                // the caption is resolved from the resource with that name as its argument.
                ci.Description = Localize.Text(CALVILIO.POS.Common.Localization.Res.Doc.RPT_PARTIAL_WORKPLACE, workplace.Name);
                // Filters by Workplace.Id, so groups belonging to other workplaces are left out of
                // Details. Names are joined with CRLF, one group per line.
                ci.Details = string.Join("\r\n", selectedPosGroups.Where(g => g.Workplace.Id == workplace.Id).Select(g => g.Name).ToArray());
                return ci;
            }

            /// <summary>
            /// Reached only with two or more workplaces when at least one of them is only partly
            /// covered. Lines are grouped by workplace in the order of selectedWorkplaces, and
            /// within a workplace they follow the order of selectedPosGroups. For example,
            /// workplaces [A, B] with groups [g1 of A, g2 of B, g3 of A] give A's lines for g1 and
            /// g3 before B's line for g2. Matching here is by Workplace.Id, while IsCompleted uses
            /// Equals.
            /// </summary>
            public static CompanyInfo ForSomePartialWorkplaces(Workplace[] selectedWorkplaces, PosGroup[] selectedPosGroups)
            {
                return new CompanyInfo
                {
                    Description = Localize.Text(CALVILIO.POS.Common.Localization.Res.Doc.RPT_SOME_WORKPLACES),
                    Details = string.Join("\r\n", selectedWorkplaces.SelectMany(w => selectedPosGroups.Where(g => g.Workplace.Id == w.Id).Select(g => "{0}/{1}".F(w.Name, g.Name))).ToArray())
                };
            }

            /// <summary>
            /// Reached when two or more workplaces are all fully covered, or when the selection is
            /// empty. Names follow the order in which the workplaces first appear among the
            /// selected groups, because Distinct keeps first occurrences. An empty array gives
            /// empty Details.
            /// </summary>
            public static CompanyInfo ForSomeWorkplaces(Workplace[] selectedWorkplaces)
            {
                return new CompanyInfo
                {
                    Description = Localize.Text(CALVILIO.POS.Common.Localization.Res.Doc.RPT_SOME_WORKPLACES),
                    Details = string.Join("\r\n", selectedWorkplaces.Select(w => w.Name).ToArray())
                };
            }

            public static CompanyInfo ForCompany(Company company)
            {
                // The company-wide header puts the fiscal name in Description and the business
                // name in Details.
                return new CompanyInfo
                {
                    Description = company.FiscalName,
                    Details = company.BusinessName
                };
            }
        }

        /// <summary>
        /// Its parameterless Get() supplies the Company whose business name, fiscal name and Cif
        /// fill the headers of reports that take no group ids. The field is protected, so derived
        /// classes can reach it too, alongside the virtual GetCompanyInfo.
        /// </summary>
        protected readonly ICompanyRepository companyRepository;
        /// <summary>
        /// Read only by the instance GetCompanyInfo, which calls FindAll once for every
        /// group-filtered report.
        /// </summary>
        private readonly IPosGroupRepository posGroupRepository;
        /// <summary>
        /// Source of every report's rows. Each method turns the returned sequence into an array
        /// with ToArray before placing it in its DTO, so the DTO holds its own array.
        /// </summary>
        private readonly IReportDAO dao;
        /// <summary>
        /// Consulted only by GetPurchasePricesReport, to fill the supplier part of its header.
        /// </summary>
        private readonly ISupplierRepository supplierRepository;

        /// <summary>
        /// All dependencies come through the constructor, and the repositories are used again on
        /// each report call.
        /// </summary>
        public ReportService(ICompanyRepository companyRepository, IReportDAO dao, IPosGroupRepository posGroupRepository, ISupplierRepository supplierRepository)
        {
            // The constructor stores the references without checks. A null dependency therefore
            // surfaces as a NullReferenceException in the first report that uses it, not at
            // construction.
            this.companyRepository = companyRepository;
            this.dao = dao;
            this.posGroupRepository = posGroupRepository;
            this.supplierRepository = supplierRepository;
        }

        /// <summary>
        /// Every group-filtered report follows the same steps: query the DAO with the range and
        /// group ids, then build the header from the same ids. An unknown group id therefore fails
        /// in the header step after the query has already run.
        /// </summary>
        public GlobalSalesReportDTO GetGlobalSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            // The sales rows are fetched first. The VAT breakdown is fetched later, inside the
            // object initializer, with the same range and group ids.
            IList<GlobalSalesDTO> sales = this.dao.GetSalesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            // Object initializer members are assigned in written order, so the VAT query runs
            // after GetCompanyInfo. An unknown group id therefore throws after the sales query and
            // before the VAT query.
            return new GlobalSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                VatSales = this.dao.GetVatSalesBetween(from, to, posGroupsIds).ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// includeDeliveryNotes is passed only to the query; it does not change the header.
        /// </summary>
        public ProductSalesReportDTO GetProductSalesReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            IList<ProductSalesDTO> sales = this.dao.GetProductSalesBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new ProductSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Takes the same inputs as the product sales report and differs only in the DAO query and
        /// row type. Both reports built with the same arguments describe the same range and groups,
        /// and they get identical headers.
        /// </summary>
        public ProductSalesByCategoryReportDTO GetProductSalesByCategoryReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            IList<ProductSalesByCategoryDTO> sales = this.dao.GetProductSalesByCategoryBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new ProductSalesByCategoryReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Takes no delivery-note flag, so the DAO query receives only the range and the group ids.
        /// </summary>
        public UserSalesReportDTO GetUserSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            IList<UserSalesDTO> sales = this.dao.GetUserSalesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new UserSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// timeFrameGroupId is used only by the query; the header depends only on the group ids.
        /// </summary>
        public UserSalesByTimeFrameReportDTO GetUserSalesByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds)
        {
            // The time-frame group id is placed between the dates and the group ids in the query
            // call, and the rows are copied as returned.
            var sales = this.dao.GetUserSalesByTimeFrameBetween(from, to, timeFrameGroupId, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new UserSalesByTimeFrameReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The rows are placed in Purchases rather than Sales; everything else follows the
        /// group-filtered pattern.
        /// </summary>
        public CustomerPurchasesReportDTO GetCustomerPurchasesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            IList<CustomerPurchasesDTO> purchases = this.dao.GetCustomerPurchasesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new CustomerPurchasesReportDTO
            {
                From = from,
                To = to,
                Purchases = purchases.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Rows are grouped by sale center at the DAO. The header does not name sale centers, only
        /// the workplace scope derived from the group ids.
        /// </summary>
        public SaleCenterSalesReportDTO GetSaleCenterSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            IList<SaleCenterSalesDTO> sales = this.dao.GetSaleCenterSalesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new SaleCenterSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public TaxesByCustomerReportDTO GetTaxesByCustomerReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            // The result is typed IEnumerable rather than IList, so ToArray in the initializer is
            // where it is enumerated. Any deferred work in that sequence would run after
            // GetCompanyInfo.
            IEnumerable<TaxByCustomerDTO> taxes = this.dao.GetTaxesByCustomerBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new TaxesByCustomerReportDTO
            {
                From = from,
                To = to,
                Taxes = taxes.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Passes only the range and group ids; there is no time frame or delivery-note flag for
        /// price-list rows.
        /// </summary>
        public PriceListSalesReportDTO GetPriceListSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            IList<PriceListSalesDTO> sales = this.dao.GetPriceListSalesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new PriceListSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Payment-method rows are passed only the range and group ids, and they end up in Sales
        /// like most other sales reports.
        /// </summary>
        public PaymentMethodSalesReportDTO GetPaymentMethodSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            IList<PaymentMethodSalesDTO> sales = this.dao.GetPaymentMethodSalesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new PaymentMethodSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Combines a time-frame group with the delivery-note flag. The DAO receives them in the
        /// order dates, time frame, groups, flag, which differs from GetSalesAnalyticsReport
        /// further down.
        /// </summary>
        public ProductSalesByTimeFrameReportDTO GetProductSalesByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetProductSalesByTimeFrameBetween(from, to, timeFrameGroupId, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new ProductSalesByTimeFrameReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Takes the same inputs as the other product sales reports, grouped here by sale center.
        /// </summary>
        public ProductSalesBySaleCenterReportDTO GetProductSalesBySaleCenterReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetProductSalesBySaleCenterBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new ProductSalesBySaleCenterReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Fills ProductSalesByCustomerReportDTO from GetProductSalesByCustomerBetween. This report
        /// takes no delivery-note flag.
        /// </summary>
        public ProductSalesByCustomerReportDTO GetCustomerSalesByProductReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var sales = this.dao.GetProductSalesByCustomerBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new ProductSalesByCustomerReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The major-group query takes the delivery-note flag, and its rows go into Sales
        /// unchanged.
        /// </summary>
        public MajorGroupSalesReportDTO GetMajorGroupSalesReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetMajorGroupSalesBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new MajorGroupSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public UserLoginsReportDTO GetUserLoginsReport(DateTime from, DateTime to)
        {
            // Login, stock, lot and supplier-based reports take no terminal groups, so their
            // header always shows company-wide data: business name, fiscal name and Cif.
            Company company = this.companyRepository.Get();

            // The company is read before the login query, so a failing company lookup stops the
            // report before any DAO call. The variable named sales holds the login rows placed in
            // Logins.
            var sales = this.dao.GetUserLoginsBetween(from, to);
            
            return new UserLoginsReportDTO
            {
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                From = from,
                To = to,
                Logins = sales.ToArray()
            };
        }

        /// <summary>
        /// Makes two DAO calls with identical arguments. A failure in either one stops the report
        /// before the header is built.
        /// </summary>
        public TableCompanionsByTimeFrameReportDTO GetTableCompanionsByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetTableCompanionsByTimeFrameBetween(from, to, timeFrameGroupId, posGroupsIds, includeDeliveryNotes);
            // The averages come from a separate query over the same arguments, so both series
            // cover the same range and groups.
            var avg = this.dao.GetTableCompanionsAvgByTimeFrameBetween(from, to, timeFrameGroupId, posGroupsIds, includeDeliveryNotes);
            // The header is built only after both the detail rows and the average rows have been
            // fetched.
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new TableCompanionsByTimeFrameReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                TableCompanionsAvg = avg.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Ticket counts per time frame use the same argument order as the other time-frame queries
        /// that take a delivery-note flag.
        /// </summary>
        public TicketsByTimeFrameReportDTO GetTicketsByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetTicketsByTimeFrameBetween(from, to, timeFrameGroupId, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new TicketsByTimeFrameReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// This time-frame report has no delivery-note flag, so the DAO gets dates, time frame and
        /// group ids only.
        /// </summary>
        public SaleCenterSalesByTimeFrameReportDTO GetSaleCenterSalesByTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds)
        {
            var sales = this.dao.GetSaleCenterSalesByTimeFrameBetween(from, to, timeFrameGroupId, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new SaleCenterSalesByTimeFrameReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The daily fiscal rows go into Summaries. The range is passed to the DAO unchanged, with
        /// no trimming to whole days.
        /// </summary>
        public DailyFiscalSummaryReportDTO GetDailyFiscalSummaryReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var summaries = this.dao.GetDailyFiscalSummariesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new DailyFiscalSummaryReportDTO
            {
                From = from,
                To = to,
                Summaries = summaries.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The invoice rows go into Invoices. The header follows the same group ids as the query.
        /// </summary>
        public InvoicesByCustomerReportDTO GetInvoicesByCustomerReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var invoices = this.dao.GetInvoicesByCustomerBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new InvoicesByCustomerReportDTO()
            {
                From = from,
                To = to,
                Invoices = invoices.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The default of false applies only when the call goes through a ReportService reference.
        /// A call through the interface uses whatever default, if any, the interface declares,
        /// because C# takes optional values from the static type at the call site.
        /// </summary>
        public TableCompanionsBySaleCenterReportDTO GetTableCompanionsBySaleCenterReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes = false)
        {
            var sales = this.dao.GetTableCompanionsBySaleCenterBetween(from, to, posGroupsIds, includeDeliveryNotes);
            // Same pairing of detail rows and averages, grouped by sale center.
            var avg = this.dao.GetTableCompanionsAvgBySaleCenterBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new TableCompanionsBySaleCenterReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                TableCompanionsAvg = avg.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Rows are grouped by workplace at the DAO, while the header still summarizes the
        /// selection through GetCompanyInfo.
        /// </summary>
        public WorkplaceSalesReportDTO GetWorkplaceSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var sales = this.dao.GetWorkplaceSalesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new WorkplaceSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public SupplierPurchasesReportDTO GetSupplierPurchasesReport(DateTime from, DateTime to, int[] warehouseIds, bool useIncomingDeliveryNotes, int[] supplierIds)
        {
            // The company is read before the purchase query. warehouseIds and supplierIds reach
            // only the DAO and never affect the header.
            Company company = this.companyRepository.Get();
            // Same choice of purchase source as in the purchases-and-sales report. Warehouse and
            // supplier ids are passed through to the query unchanged.
            IList<SupplierPurchasesDTO> purchases = useIncomingDeliveryNotes ?
                this.dao.GetSupplierPurchasesByIncomingDeliveryNotesBetween(from, to, warehouseIds, supplierIds)
                : this.dao.GetSupplierPurchasesByInvoicesBetween(from, to, warehouseIds, supplierIds);

            return new SupplierPurchasesReportDTO
            {
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                From = from,
                To = to,
                Purchases = purchases.ToArray()
            };
        }

        public ProductStocksReportDTO GetProductStocksReport(DateTime from, DateTime to)
        {
            // The header is read before the stock query. Only the range is passed on, so the stock
            // rows depend on the dates alone.
            Company company = this.companyRepository.Get();
            // Stock figures are queried for the whole company, without warehouse or group
            // filtering.
            IList<ProductStocksDTO> stocks = this.dao.GetProductStocksBetween(from, to);

            return new ProductStocksReportDTO
            {
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                From = from,
                To = to,
                Stocks = stocks.ToArray()
            };
        }

        public ProductPurchasesAndSalesReportDTO GetPurchasesAndSalesReport(DateTime from, DateTime to, bool useIncomingDeliveryNotesAsPurchaseDataOrigin, bool includeDeliveryNotes)
        {
            // This report takes no group ids, so its header comes from the company and not from
            // GetCompanyInfo.
            Company company = this.companyRepository.Get();
            // The flag chooses whether purchase figures come from incoming delivery notes or from
            // invoices. includeDeliveryNotes is passed through separately to the sales side.
            IList<ProductPurchasesAndSalesDTO> purchasesAndSales = useIncomingDeliveryNotesAsPurchaseDataOrigin ?
                this.dao.GetProductIncomingPurchasesAndSalesBetween(from, to, includeDeliveryNotes)
                : this.dao.GetProductInvoicedPurchasesAndSalesBetween(from, to, includeDeliveryNotes);
            
            // Null purchase or sale amounts count as zero in the totals instead of making the sum
            // null.
            var totalGrossAmountPurchased = purchasesAndSales.Sum(x => x.PurchasedGrossAmount.GetValueOrDefault());
            // For example, two rows with PurchasedNetAmount 8 and null give 8 + 0 = 8 for the net
            // purchase total.
            var totalNetAmountPurchased   = purchasesAndSales.Sum(x => x.PurchasedNetAmount.GetValueOrDefault());
            var totalGrossAmountSold      = purchasesAndSales.Sum(x => x.SoldGrossAmount.GetValueOrDefault());
            var totalNetAmountSold        = purchasesAndSales.Sum(x => x.SoldNetAmount.GetValueOrDefault());

            // Each balance subtracts purchases from sales. With 30 gross sold and 10 gross
            // purchased, GrossAmountBalance is 20, and buying more than was sold gives a negative
            // balance. An empty row list gives zero for every total and balance.
            return new ProductPurchasesAndSalesReportDTO
            {
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                From = from,
                To = to,
                PurchasesAndSales = purchasesAndSales.ToArray(),
                TotalGrossPurchases = totalGrossAmountPurchased,
                TotalNetPurchases = totalNetAmountPurchased,
                TotalGrossSales = totalGrossAmountSold,
                TotalNetSales = totalNetAmountSold,
                GrossAmountBalance = totalGrossAmountSold - totalGrossAmountPurchased,
                NetAmountBalance = totalNetAmountSold - totalNetAmountPurchased,
            };
        }

        public CashTransactionsReportDTO GetCashTransactionsReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            // Like the taxes report, the DAO result is typed IEnumerable and is enumerated at
            // ToArray, after the header lookup.
            IEnumerable<CashTransactionDTO> cashTransactions = this.dao.GetCashTransactionsBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new CashTransactionsReportDTO
            {
                From = from,
                To = to,
                CashTransactions = cashTransactions.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Product sales per user take the delivery-note flag and follow the group-filtered
        /// pattern.
        /// </summary>
        public ProductSalesByUserReportDTO GetProductSalesByUserReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetProductSalesByUserBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new ProductSalesByUserReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Product sales per offer take the same inputs as the per-user report. Only the DAO query
        /// differs.
        /// </summary>
        public ProductSalesByOfferReportDTO GetProductSalesByOfferReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetProductSalesByOfferBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new ProductSalesByOfferReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }
        /// <summary>
        /// Sale-location rows take only the range and group ids.
        /// </summary>
        public SaleLocationSalesReportDTO GetSaleLocationSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var sales = this.dao.GetSaleLocationSalesBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new SaleLocationSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Menu sales take the delivery-note flag, which is passed straight to the DAO.
        /// </summary>
        public MenuSalesReportDTO GetMenuSalesReport(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var sales = this.dao.GetMenuSalesBetween(from, to, posGroupsIds, includeDeliveryNotes);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new MenuSalesReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The invitations query is returned in a DTO named by business day, under Invitations.
        /// </summary>
        public InvitationsByBusinessDayReportDTO GetInvitationsByUserReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            // The DAO query is named by user, and its rows are placed unchanged in Invitations.
            var sales = this.dao.GetInvitationsByUserBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new InvitationsByBusinessDayReportDTO
            {
                From = from,
                To = to,
                Invitations = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Preparation-time rows go into PreparationTimes. No time frame or delivery-note flag is
        /// involved.
        /// </summary>
        public ProductPreparationTimeReportDTO GetProductPreparationTimeReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var sales = this.dao.GetProductPreparationTimeBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new ProductPreparationTimeReportDTO
            {
                From = from,
                To = to,
                PreparationTimes = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The discounts-by-product report and the discounts-by-type report below use different DAO
        /// queries with the same range and group ids, and both put their rows in Discounts.
        /// </summary>
        public DiscountsByUserAndProductReportDTO GetDiscountsByUserAndProductReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var discounts = this.dao.GetDiscountsByUserAndProductBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new DiscountsByUserAndProductReportDTO
            {
                From = from,
                To = to,
                Discounts = discounts.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public DiscountsByUserAndTypeReportDTO GetDiscountsByUserAndTypeReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var discounts = this.dao.GetDiscountsByUserAndTypeBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new DiscountsByUserAndTypeReportDTO
            {
                From = from,
                To = to,
                Discounts = discounts.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// categoryIds narrows only the query; the header depends on the group ids alone.
        /// </summary>
        public CancellationsByUserAndTypeReportDTO GetCancellationsByUserAndTypeReport(DateTime from, DateTime to, int[] categoryIds, int[] posGroupsIds)
        {
            var cancellations = this.dao.GetCancellationsByUserBetween(from, to, categoryIds, posGroupsIds);

            // Each returns the sequence, and it is assigned back so the relabelled rows are the
            // ones placed in the report.
            cancellations = cancellations.Each(x =>
                {
                    // Only an exact empty string is replaced with the localized "unassigned"
                    // caption; a null Reason is left as is. The by-product report below uses the
                    // same query without this relabelling.
                    x.Reason = x.Reason == "" ? CALVILIO.POS.Common.Localization.Localize.Text(CALVILIO.POS.Common.Localization.Res.WA.WA_CANCELLATIONS_BY_USER_AND_TYPE_REPORT_UNASSIGNED) : x.Reason;
                });

            // The header is built after the relabelling. An unknown group id therefore throws
            // after the in-memory rows have already been changed, and no DTO is returned.
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new CancellationsByUserAndTypeReportDTO
            {
                From = from,
                To = to,
                Cancellations = cancellations.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Takes the same category and group filters as the by-type report, so both reports list
        /// the same cancellations and differ in how empty reasons appear.
        /// </summary>
        public CancellationsByUserAndProductReportDTO GetCancellationsByUserAndProductReport(DateTime from, DateTime to, int[] categoryIds, int[] posGroupsIds)
        {
            // Same query as the by-type report, but reasons are passed through unchanged.
            var cancellations = this.dao.GetCancellationsByUserBetween(from, to, categoryIds, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new CancellationsByUserAndProductReportDTO
            {
                From = from,
                To = to,
                Cancellations = cancellations.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Tip rows take only the range and group ids and are copied into Tips.
        /// </summary>
        public TipsByUserReportDTO GetTipsByUserReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var tips = this.dao.GetTipsByUserBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new TipsByUserReportDTO
            {
                From = from,
                To = to,
                Tips = tips.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// The monthly invoice rows come back from one query over the whole range and are placed in
        /// InvoicesPerMonth.
        /// </summary>
        public InvoicesPerMonthThroughYearsReportDTO GetInvoicesPerMonthThroughYearsReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var invoices = this.dao.GetInvoicesPerMonthThroughYearsBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new InvoicesPerMonthThroughYearsReportDTO
            {
                From = from,
                To = to,
                InvoicesPerMonth = invoices.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        /// <summary>
        /// Takes no group, warehouse or supplier filter; any per-supplier split comes from the
        /// query itself.
        /// </summary>
        public PurchaseDetailsBySupplierReportDTO GetPurchaseDetailsBySupplierReport(DateTime from, DateTime to)
        {
            Company company = this.companyRepository.Get();
            // The query receives dates with the time of day cut off, while the report header keeps
            // the original from and to values.
            var purchases = this.dao.GetPurchaseDetailsBySupplierBetween(from.Date, to.Date);

            return new PurchaseDetailsBySupplierReportDTO
            {
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                From = from,
                To = to,
                Purchases = purchases.ToArray()
            };
        }

        public TableCompanionsByWorkplaceAndTimeFrameReportDTO GetTableCompanionsByWorkplaceAndTimeFrameReport(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            // Uses the same query as the by-time-frame companions report, but without the average
            // series.
            var sales = this.dao.GetTableCompanionsByTimeFrameBetween(from, to, timeFrameGroupId, posGroupsIds, includeDeliveryNotes);
            // The header follows the group ids. The time frame and delivery-note flag reach only
            // the query.
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            return new TableCompanionsByWorkplaceAndTimeFrameReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public AppointmentsByDayReportDTO GetAppointmentsByDayReport(DateTime from, DateTime to, int[] posGroupsIds, bool showOnlyPending)
        {
            // showOnlyPending is not passed to the DAO, so every appointment in the range is
            // fetched and the filtering happens in memory.
            var sales = this.dao.GetAppointmentsBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);
            
            // For example, rows with statuses Pending, Pending and one other status give two
            // appointments when showOnlyPending is true and three when it is false. The header
            // does not change with the flag.
            return new AppointmentsByDayReportDTO
            {
                From = from,
                To = to,
                Appointments = showOnlyPending ? sales.Where(a => a.Status == AppointmentStatus.Pending).ToArray() : sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public PurchasePricesReportDTO GetPurchasePricesReport(DateTime from, DateTime to, int supplierId, int[] warehouseIds, bool useDeliveryNotesAsPurchaseDataOrigin, bool includeProductsWithoutPurchases)
        {
            // Materialized before the company and supplier lookups so the query result is read
            // once.
            var purchases = this.dao.GetPurchasePricesBetween(from, to, supplierId, warehouseIds, useDeliveryNotesAsPurchaseDataOrigin, includeProductsWithoutPurchases).ToArray();
            Company company = this.companyRepository.Get();
            // The supplier header fields are read from this lookup, so supplierId must identify an
            // existing supplier.
            Supplier supplier = this.supplierRepository.FindById(supplierId);
            
            // The header combines the company's business and fiscal names with the supplier's
            // business name, fiscal name and CIF. supplierId also filters the query, so the rows
            // and the supplier header refer to the same id.
            return new PurchasePricesReportDTO
            {
                From = from,
                To = to,
                SupplierPurchases = purchases,
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                SupplierBusinessName = supplier.BusinessName,
                SupplierCIF = supplier.Cif,
                SupplierFiscalName = supplier.FiscalName
            };
        }

        public LotsReportDTO GetLotsInStockReport(DateTime from, DateTime to)
        {
            // Lots in stock are queried for the range only, with the company header read first.
            Company company = this.companyRepository.Get();
            // Both lot reports share LotsReportDTO and differ only in the query used.
            var lots = this.dao.GetLotsInStockBetween(from, to);

            return new LotsReportDTO
            {
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                Lots = lots.ToArray(),
                From = from,
                To = to
            };
        }

        public LotsReportDTO GetLotsByExpirationDateReport(DateTime from, DateTime to)
        {
            // Lots are selected by expiration date within the range and placed in the same DTO
            // type as the in-stock report.
            Company company = this.companyRepository.Get();
            var lots = this.dao.GetLotsByExpirationDateBetween(from, to);

            return new LotsReportDTO
            {
                BusinessName = company.BusinessName,
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                Lots = lots.ToArray(),
                From = from,
                To = to
            };
        }

        public UnpaidScaleSalesReportDTO GetUnpaidScaleSalesReport(DateTime from, DateTime to, int[] posGroupsIds)
        {
            // Unpaid scale sales follow the group-filtered pattern; the rows go into Sales.
            var scaleSales = this.dao.GetUnpaidScaleSaleBetween(from, to, posGroupsIds);
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new UnpaidScaleSalesReportDTO
            {
                From = from,
                To = to,
                Sales = scaleSales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public SalesAnalyticsReportDTO GetSalesAnalyticsReport(DateTime from, DateTime to, int[] posGroupsIds, int timeFrameGroupId, bool includeDeliveryNotes)
        {
            // The argument order here is groups before time frame, unlike the other time-frame
            // queries.
            var sales = this.dao.GetSalesAnalyticsBetween(from, to, posGroupsIds, timeFrameGroupId, includeDeliveryNotes);
            // The header uses the same group ids passed to the analytics query.
            CompanyInfo companyInfo = this.GetCompanyInfo(posGroupsIds);

            return new SalesAnalyticsReportDTO
            {
                From = from,
                To = to,
                Sales = sales.ToArray(),
                CompanyDescription = companyInfo.Description,
                CompanyDetails = companyInfo.Details
            };
        }

        public PurchasesAnalyticsReportDTO GetPurchasesAnalyticsReport(DateTime from, DateTime to, int[] warehouseIds)
        {
            var purchases = this.dao.GetPurchasesAnalyticsBetween(from, to, warehouseIds);

            // The company is read after the purchase query. Its BusinessName goes to
            // CompanyDescription and its FiscalName to CompanyDetails, the reverse of the
            // ForCompany mapping.
            Company company = this.companyRepository.Get();

            return new PurchasesAnalyticsReportDTO
            {
                From = from,
                To = to,
                Purchases = purchases.ToArray(),
                CompanyDescription = company.BusinessName,
                CompanyDetails = company.FiscalName
            };
        }

        /// <summary>
        /// Loads every terminal group on each call so the selection can be compared against the
        /// full set. It is virtual so the lookup can be replaced.
        /// </summary>
        protected virtual CompanyInfo GetCompanyInfo(int[] selectedPosGroupIds)
        {
            // The FindAll result is copied into an array because the static overload scans it
            // several times: First once per selected id, Where once per workplace and Select for
            // the id comparison.
            PosGroup[] allPosGroups = this.posGroupRepository.FindAll().ToArray();
            return GetCompanyInfo(allPosGroups, selectedPosGroupIds);   
        }

        /// <summary>
        /// Builds the report header from the selected terminal groups. There are four outcomes:
        /// every group selected gives all workplaces; one workplace gives its name, plus its
        /// selected groups when only some are chosen; several fully covered workplaces give a list
        /// of their names; otherwise each line is "workplace/group". Every selected id must exist
        /// in allPosGroups, because First throws InvalidOperationException for an unknown id.
        /// </summary>
        public static CompanyInfo GetCompanyInfo(PosGroup[] allPosGroups, int[] selectedPosGroupIds)
        {
            // Keeps the caller's order and any duplicates. That order then fixes the order of
            // workplaces and of the lines in Details.
            var selectedPosGroups = selectedPosGroupIds
                .Select(id => allPosGroups.First(g => g.Id == id))
                .ToArray();

            // Distinct relies on Workplace equality, so groups of one workplace must yield
            // instances that compare equal. Otherwise a single workplace could be counted twice
            // and miss the single-workplace branch.
            var selectedWorkplaces = selectedPosGroups
                .Select(x => x.Workplace)
                .Distinct()
                .ToArray();

            // The all-groups check runs before the single-workplace check. A company with one
            // workplace whose groups are all selected therefore gets the "all workplaces" header,
            // not that workplace's name.
            if (AllPosGroupsAreSelected(allPosGroups, selectedPosGroupIds))
            {
                return CompanyInfo.ForAllWorkplaces();
            }

            // With an empty selection and a non-empty group list, no workplace is selected, so
            // this branch is skipped. The All call further down is true on an empty array, so the
            // result is ForSomeWorkplaces with empty Details.
            if (OnlyOneWorkplaceIsSelected(selectedWorkplaces))
            {
                // Length is 1 here, so Single returns that element without throwing.
                Workplace workplace = selectedWorkplaces.Single();
                // Chooses between the bare workplace name and the workplace name plus the selected
                // groups of that workplace.
                if (!IsCompleted(workplace, allPosGroups, selectedPosGroups))
                {
                    // The whole selection is passed, and ForPartialWorkplace keeps only groups
                    // whose workplace Id matches. When Workplace equality follows Id, that is
                    // every selected group.
                    return CompanyInfo
                        .ForPartialWorkplace(workplace, selectedPosGroups);
                }
                else
                {
                    return CompanyInfo
                        .ForWorkplace(workplace);
                }
            }

            // Reached only with zero or two or more distinct workplaces.
            if (AllSelectedWorkplacesAreCompleted(allPosGroups, selectedWorkplaces, selectedPosGroups))
            {
                // Example: groups 1 and 2 in A, 3 in B and 4 in C, with the selection {1,2,3}. The
                // ids do not match the full set, workplaces A and B are both fully covered, and
                // Details lists A and B.
                return CompanyInfo
                    .ForSomeWorkplaces(selectedWorkplaces);
            }
            
            // Fallback when at least one selected workplace is only partly covered. Fully covered
            // workplaces are then also listed group by group.
            return CompanyInfo
                .ForSomePartialWorkplaces(selectedWorkplaces, selectedPosGroups);
        }

        /// <summary>
        /// Decides between a list of workplace names and the workplace/group lines used when any
        /// selected workplace is partly covered.
        /// </summary>
        private static bool AllSelectedWorkplacesAreCompleted(
            PosGroup[] allPosGroups,
            Workplace[] selectedWorkplaces,
            PosGroup[] selectedPosGroups)
        {
            // Uses Enumerable.All, which returns true for an empty workplace array.
            return selectedWorkplaces.All(w => IsCompleted(w, allPosGroups, selectedPosGroups));
        }

        /// <summary>
        /// True when every group of the workplace is among the selected ones.
        /// </summary>
        private static bool IsCompleted(Workplace workplace, PosGroup[] allPosGroups, PosGroup[] selectedPosGroups)
        {
            // Contains on PosGroup[] uses PosGroup equality. The selected groups were taken from
            // allPosGroups by First, so the same instances are present and a match holds even
            // under reference equality. Example: workplace A with groups 1 and 2 and a selection
            // of {1} gives false, so A counts as partly covered.
            return allPosGroups.Where(x => Equals(x.Workplace, workplace)).All(selectedPosGroups.Contains);
        }

        /// <summary>
        /// Counts distinct workplaces, so two groups from one workplace still count as one.
        /// </summary>
        private static bool OnlyOneWorkplaceIsSelected(Workplace[] selectedWorkplaces)
        {
            return selectedWorkplaces.Length == 1;
        }

        /// <summary>
        /// Compares the two id lists as sorted sequences, so order does not matter but counts do.
        /// For example, all = {1,2} and selected = {2,1} match, but selected = {1,2,2} does not,
        /// and that request then falls through to the workplace branches.
        /// </summary>
        private static bool AllPosGroupsAreSelected(IEnumerable<PosGroup> allPosGroups, IEnumerable<int> selectedPosGroupIds)
        {
            // Duplicates in the full group list would also count here, because the ids are only
            // sorted and never made distinct.
            var allPosGroupIds = allPosGroups
                .Select(x => x.Id)
                .OrderBy(x => x);

            // Both orderings are deferred and only evaluated by SequenceEqual below, which
            // compares element by element. Example: all = {1,2,3} and selected = {3,1,2} both sort
            // to 1,2,3, so the result is true.
            var orderedSelectedPosGroupIds = selectedPosGroupIds
                .OrderBy(x => x);

            // Two empty lists compare equal, so a system with no groups and an empty selection
            // yields the all-workplaces header.
            return allPosGroupIds.SequenceEqual(orderedSelectedPosGroupIds);
        }
    }
}
