/*
 * Reads report data for a point-of-sale system: each public method runs one database query over a
 * date range and returns its rows as report DTOs. Most methods fetch a query by name from the
 * injected query provider and bind the range, the chosen point-of-sale groups or warehouses and
 * any flags. NHibernate's alias-to-bean transformer then copies each result column into the DTO
 * property of the same name. A few methods write SQL or HQL inline against
 * UnitOfWork.CurrentSession, so an open current session is needed when they are called. The
 * worked-hours report builds a pivot query as text, runs it through the custom query executor and
 * returns the rows with column descriptions. Apart from the two injected dependencies the class
 * keeps no state, and no method calls another.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.NHUtils;
using NHibernate;
using NHibernate.Criterion;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate.Transform;
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using System.Data;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    /// <summary>
    /// Every method finishes with List, so the query runs during the call and the caller receives
    /// loaded rows, even where the signature only promises IEnumerable.
    /// </summary>
    public class NHReportDAO : IReportDAO
    {
        /// <summary>
        /// Source of the report queries looked up by name; what it returns is used as an NHibernate
        /// query, with parameters, a result transformer and List.
        /// </summary>
        private readonly IQueryProvider queryProvider;
        /// <summary>
        /// Runs raw SQL text with a name-to-value parameter dictionary. Only the worked-hours
        /// report uses it, because that report's column list is known only after user names are
        /// read.
        /// </summary>
        private readonly ICustomQueryExecutor customQueryExecutor;

        /// <summary>
        /// Stores both dependencies as given. Nothing is checked here, so a null dependency shows
        /// up only when a method that uses it runs.
        /// </summary>
        public NHReportDAO(IQueryProvider queryProvider, ICustomQueryExecutor customQueryExecutor)
        {
            this.queryProvider = queryProvider;
            this.customQueryExecutor = customQueryExecutor;
        }

        /// <summary>
        /// Returns invoice rows for the range and groups, with sale center and location taken from
        /// the tickets behind each invoice. The joins to InvoiceItem and Ticket repeat an invoice
        /// once per item, and select distinct folds those repeats together. An invoice whose
        /// tickets carry different sale center or location names still appears once per distinct
        /// pair. Rows whose ContentType is not 0 show '---' in both name columns. The range covers
        /// whole days: to at 15:30 becomes its Date at 00:00, plus one day, minus one second, which
        /// is 23:59:59 of the same day.
        /// </summary>
        public IList<GlobalSalesDTO> GetSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            // because we're mapping with a bean, we must use the select aliases as they are!
            var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select distinct
	i.Serie as ""Serie"",
	i.Number as ""Number"",
	i.BusinessDay as ""BusinessDay"",
	p.Name as ""PosName"",
	i.Net as ""NetAmount"",
	i.Gross as ""GrossAmount"",
	case when i.ContentType = 0 then t.SaleCenterName else '---' end as ""SaleCenterName"",
	case when i.ContentType = 0 then t.SaleLocationName else '---' end as ""SaleLocationName""
from 
	Invoice i
	inner join InvoiceItem ii on i.Id = ii.InvoiceId
	inner join Ticket t on ii.TicketId = t.Id
	inner join Pos p on i.PosId = p.Id
where
	i.BusinessDay between :from and :to 
	and p.GroupId in (:posGroupsIds)")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            // SetParameterList expands the array into the IN list. The transformer then sets
            // GlobalSalesDTO properties from the quoted aliases, so renaming a property means
            // changing its alias to match.
            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean<GlobalSalesDTO>());

            // Runs the query on the current session and returns all rows at once.
            return query.List<GlobalSalesDTO>();
        }

        /// <summary>
        /// Virtual, so a subclass can replace this query. It uses the same whole-day range as
        /// GetSalesBetween: from drops its time of day and to moves to the last second of its day.
        /// </summary>
        public virtual IList<UserSalesDTO> GetUserSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("UserSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            // AliasToBean(typeof(T)) here and AliasToBean<T>() elsewhere build the same kind of
            // transformer, so the two forms are interchangeable.
            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserSalesDTO)));

            return query.List<UserSalesDTO>();
        }

        /// <summary>
        /// Runs CustomerPurchasesReport for the range and groups. Result columns must be named like
        /// CustomerPurchasesDTO properties, because the transformer matches them by name.
        /// </summary>
        public IList<CustomerPurchasesDTO> GetCustomerPurchasesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("CustomerPurchasesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(CustomerPurchasesDTO)));

            return query.List<CustomerPurchasesDTO>();
        }

        /// <summary>
        /// Declared as IEnumerable but produced by List, so the database is read inside this call
        /// and not when the caller first enumerates.
        /// </summary>
        public IEnumerable<TaxByCustomerDTO> GetTaxesByCustomerBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("TaxesByCustomerReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(TaxByCustomerDTO)));

            return query.List<TaxByCustomerDTO>();
        }

        /// <summary>
        /// Along with the range and groups, binds includeDeliveryNotes as a boolean parameter. The
        /// flag passes straight through, and its effect lies in ProductSalesReport.
        /// </summary>
        public virtual IList<ProductSalesDTO> GetProductSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesDTO)));

            return query.List<ProductSalesDTO>();
        }

        /// <summary>
        /// Binds the same four values as GetProductSalesBetween, but runs
        /// ProductSalesByCategoryReport and maps into ProductSalesByCategoryDTO.
        /// </summary>
        public virtual IList<ProductSalesByCategoryDTO> GetProductSalesByCategoryBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductSalesByCategoryReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesByCategoryDTO)));

            return query.List<ProductSalesByCategoryDTO>();
        }

        /// <summary>
        /// Virtual like the other per-dimension sales reports. Range and groups are bound as usual.
        /// </summary>
        public virtual IList<SaleCenterSalesDTO> GetSaleCenterSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("SaleCenterSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(SaleCenterSalesDTO)));

            return query.List<SaleCenterSalesDTO>();
        }

        /// <summary>
        /// Price-list sales for the whole-day range and the selected point-of-sale groups.
        /// </summary>
        public IList<PriceListSalesDTO> GetPriceListSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("PriceListSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(PriceListSalesDTO)));

            return query.List<PriceListSalesDTO>();
        }


        /// <summary>
        /// Returns an empty list at once when no supplier is selected, without building or running
        /// the query. Otherwise binds both id arrays as IN lists. A null supplierIds throws at the
        /// Length check.
        /// </summary>
        public IList<SupplierPurchasesDTO> GetSupplierPurchasesByInvoicesBetween(DateTime from, DateTime to, int[] warehouseIds, int[] supplierIds)
        {
            if (supplierIds.Length == 0)
            {
                return new List<SupplierPurchasesDTO>();
            }

            var query = queryProvider.GetNamedQuery("SupplierPurchasesByPurchaseInvoicesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("warehouseIds", warehouseIds)
                .SetParameterList("supplierIds", supplierIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(SupplierPurchasesDTO)));

            return query.List<SupplierPurchasesDTO>();
        }

        /// <summary>
        /// Same shape as the purchase-invoice version but runs
        /// SupplierPurchasesByIncomingDeliveryNotesReport. The same early return applies when
        /// supplierIds is empty, and both fill SupplierPurchasesDTO, so both queries must return
        /// columns named after its properties.
        /// </summary>
        public IList<SupplierPurchasesDTO> GetSupplierPurchasesByIncomingDeliveryNotesBetween(DateTime from, DateTime to, int[] warehouseIds, int[] supplierIds)
        {
            if (supplierIds.Length == 0)
            {
                return new List<SupplierPurchasesDTO>();
            }

            var query = queryProvider.GetNamedQuery("SupplierPurchasesByIncomingDeliveryNotesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("warehouseIds", warehouseIds)
                .SetParameterList("supplierIds", supplierIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(SupplierPurchasesDTO)));

            return query.List<SupplierPurchasesDTO>();
        }

        /// <summary>
        /// Unlike the sales reports, both bounds move to the last second of their day. A from at
        /// 09:00 becomes 23:59:59 of that day, so the query receives two end-of-day moments rather
        /// than a start and an end.
        /// </summary>
        public virtual IList<ProductStocksDTO> GetProductStocksBetween(DateTime from, DateTime to)
        {
            var query = queryProvider.GetNamedQuery("ProductStocksReport")
                .SetParameter("from", from.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            // No point-of-sale group or warehouse list is bound for this report.
            query.SetResultTransformer(Transformers.AliasToBean(typeof(ProductStocksDTO)));

            return query.List<ProductStocksDTO>();
        }

        /// <summary>
        /// Binds only the whole-day range and the delivery-note flag. No group or warehouse filter
        /// is applied from this side.
        /// </summary>
        public IList<ProductPurchasesAndSalesDTO> GetProductInvoicedPurchasesAndSalesBetween(DateTime from, DateTime to, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductInvoicedPurchasesAndSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(ProductPurchasesAndSalesDTO)));

            return query.List<ProductPurchasesAndSalesDTO>();
        }

        /// <summary>
        /// Same parameters as the invoiced variant, run against
        /// ProductIncomingPurchasesAndSalesReport. Both map into ProductPurchasesAndSalesDTO.
        /// </summary>
        public IList<ProductPurchasesAndSalesDTO> GetProductIncomingPurchasesAndSalesBetween(DateTime from, DateTime to, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductIncomingPurchasesAndSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(ProductPurchasesAndSalesDTO)));

            return query.List<ProductPurchasesAndSalesDTO>();
        }

        /// <summary>
        /// Here to is truncated to midnight at the start of its day and is not pushed to 23:59:59.
        /// A to at 18:00 arrives as 00:00 of that day, so the named query receives two plain dates.
        /// </summary>
        public virtual IList<PaymentMethodSalesDTO> GetPaymentMethodSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("PaymentMethodSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(PaymentMethodSalesDTO)));

            return query.List<PaymentMethodSalesDTO>();
        }

        /// <summary>
        /// Passes timeFrameGroupId through as a single value, alongside the whole-day range, the
        /// group list and the delivery-note flag, all in one chain.
        /// </summary>
        public IEnumerable<ProductSalesByTimeFrameDTO> GetProductSalesByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductSalesByTimeFrameReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameter("timeFrameGroupId", timeFrameGroupId)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesByTimeFrameDTO)));

            return query.List<ProductSalesByTimeFrameDTO>();
        }

        /// <summary>
        /// Time-frame variant for users. Unlike the product version, it takes no delivery-note
        /// flag.
        /// </summary>
        public IEnumerable<UserSalesByTimeFrameDTO> GetUserSalesByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("UserSalesByTimeFrameReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("timeFrameGroupId", timeFrameGroupId)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(UserSalesByTimeFrameDTO)));

            return query.List<UserSalesByTimeFrameDTO>();
        }

        /// <summary>
        /// Time-frame variant for sale centers, with the group list bound in the same chain as the
        /// range.
        /// </summary>
        public IEnumerable<SaleCenterSalesByTimeFrameDTO> GetSaleCenterSalesByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("SaleCenterSalesByTimeFrameReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("timeFrameGroupId", timeFrameGroupId)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(SaleCenterSalesByTimeFrameDTO)));

            return query.List<SaleCenterSalesByTimeFrameDTO>();
        }
        /// <summary>
        /// Daily fiscal summaries for the whole-day range and the selected groups.
        /// </summary>
        public IEnumerable<DailyFiscalSummaryDTO> GetDailyFiscalSummariesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("DailyFiscalSummaryReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(DailyFiscalSummaryDTO)));

            return query.List<DailyFiscalSummaryDTO>();
        }

        /// <summary>
        /// Lists invoices that have a customer. The left outer join with coalesce gives an empty
        /// customer-type name when the customer has no type. The inner join to Customer drops
        /// invoices whose CustomerId matches no Customer row. Unlike most methods here, from and to
        /// are bound exactly as given, time of day included, so the range is not widened to whole
        /// days. The group list is bound under the name groupIds.
        /// </summary>
        public IEnumerable<InvoiceByCustomerDTO> GetInvoicesByCustomerBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
SELECT 
    i.CustomerFiscalName AS CustomerName,
    i.CustomerCif AS CustomerCif,
    coalesce(ct.Name, '') AS CustomerType, 
    i.Serie AS Serie,
    i.Number AS Number,
    i.BusinessDay AS BusinessDay,
    i.Gross AS GrossAmount,
    i.Net AS NetAmount,
    i.Tax AS TaxAmount,
    i.Surcharge AS SurchargeAmount,
	i.Type AS Type
FROM 
    Invoice i
	INNER JOIN 
		Pos pos on pos.Id = i.PosId 
	INNER JOIN 
		Customer c ON i.CustomerId = c.Id
	LEFT OUTER JOIN 
		CustomerType ct ON ct.Id = c.TypeId
WHERE 
    i.CustomerId IS NOT NULL
    AND i.BusinessDay BETWEEN :from AND :to
    AND pos.GroupId IN (:groupIds);
")
                .SetParameter("from", from)
                .SetParameter("to", to)
                .SetParameterList("groupIds", posGroupsIds);

            // Every alias, Type included, must match an InvoiceByCustomerDTO property for the
            // transformer to set it.
            query.SetResultTransformer(Transformers.AliasToBean(typeof(InvoiceByCustomerDTO)));

            return query.List<InvoiceByCustomerDTO>();
        }

        /// <summary>
        /// Product sales per sale center, with range, groups and delivery-note flag bound in one
        /// chain.
        /// </summary>
        public IEnumerable<ProductSalesBySaleCenterDTO> GetProductSalesBySaleCenterBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductSalesBySaleCenterReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesBySaleCenterDTO)));

            return query.List<ProductSalesBySaleCenterDTO>();
        }

        /// <summary>
        /// VAT sales for the whole-day range and groups.
        /// </summary>
        public IEnumerable<VatSaleDTO> GetVatSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("VatSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(VatSaleDTO)));

            return query.List<VatSaleDTO>();
        }

        /// <summary>
        /// Table companions per time frame. It takes the same parameters as the product time-frame
        /// report.
        /// </summary>
        public IEnumerable<TableCompanionsByTimeFrameDTO> GetTableCompanionsByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("TableCompanionsByTimeFrameReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameter("timeFrameGroupId", timeFrameGroupId)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(TableCompanionsByTimeFrameDTO)));

            return query.List<TableCompanionsByTimeFrameDTO>();
        }

        /// <summary>
        /// Table companions per sale center, with the delivery-note flag.
        /// </summary>
        public IEnumerable<TableCompanionsBySaleCenterDTO> GetTableCompanionsBySaleCenterBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("TableCompanionsBySaleCenterReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(TableCompanionsBySaleCenterDTO)));

            return query.List<TableCompanionsBySaleCenterDTO>();
        }

        /// <summary>
        /// The named query is TableCompanionsAvgBySaleCenter, without the Report suffix most others
        /// carry. The string must match the provider's entry exactly.
        /// </summary>
        public IEnumerable<TableCompanionsAvgBySaleCenterDTO> GetTableCompanionsAvgBySaleCenterBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("TableCompanionsAvgBySaleCenter")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(TableCompanionsAvgBySaleCenterDTO)));

            return query.List<TableCompanionsAvgBySaleCenterDTO>();
        }

        /// <summary>
        /// Average companions per time frame. Like its sale-center twin, its query name has no
        /// Report suffix.
        /// </summary>
        public IEnumerable<TableCompanionsAvgByTimeFrameDTO> GetTableCompanionsAvgByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("TableCompanionsAvgByTimeFrame")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameter("timeFrameGroupId", timeFrameGroupId)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(TableCompanionsAvgByTimeFrameDTO)));

            return query.List<TableCompanionsAvgByTimeFrameDTO>();
        }

        /// <summary>
        /// Major group sales for the range and groups, with the delivery-note flag.
        /// </summary>
        public IEnumerable<MajorGroupSalesDTO> GetMajorGroupSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("MajorGroupSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(MajorGroupSalesDTO)));

            return query.List<MajorGroupSalesDTO>();
        }

        /// <summary>
        /// Binds from and to as the midnights of their days and passes no group list, so logins are
        /// not narrowed by point-of-sale group from here.
        /// </summary>
        public IEnumerable<UserLoginDTO> GetUserLoginsBetween(DateTime from, DateTime to)
        {
            var query = queryProvider.GetNamedQuery("UserLoginsReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date);

            // The fully qualified Transformers is the same class as the imported one used
            // elsewhere.
            query.SetResultTransformer(
                NHibernate.Transform.Transformers.AliasToBean(typeof(UserLoginDTO)));

            return query.List<UserLoginDTO>();
        }

        /// <summary>
        /// Uses HQL rather than SQL. The select new clause calls a CashTransactionDTO constructor
        /// with seven values in the listed order, so no result transformer is set, and the
        /// constructor must keep that signature. The three entities are joined in the where clause
        /// by matching the transaction's Pos and User to their ids. pos.Group.Id walks the group
        /// association. The parameters here are named fromDate and toDate.
        /// </summary>
        public IEnumerable<CashTransactionDTO> GetCashTransactionsBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            return UnitOfWork.CurrentSession.CreateQuery(
                    "select new CashTransactionDTO(cashTransaction.Id, cashTransaction.BusinessDay, cashTransaction.Description, cashTransaction.Provider, cashTransaction.Amount, user.Name, pos.Name)" +

                    "from " +
                    "	CashTransaction cashTransaction, User user, Pos pos " +

                    "where " +
                    "	cashTransaction.BusinessDay between :fromDate and :toDate and" +
                    "	cashTransaction.Pos = pos.Id and" +
                    "	cashTransaction.User = user.Id and" +
                    "	pos.Group.Id in (:posGroupsIds)"
                )
                .SetParameter("fromDate", from.Date)
                .SetParameter("toDate", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameterList("posGroupsIds", posGroupsIds)
                .List<CashTransactionDTO>();
        }

        public virtual IEnumerable<ProductSalesByCustomerDTO> GetProductSalesByCustomerBetween(DateTime @from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("ProductSalesByCustomerReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesByCustomerDTO)));

            return query.List<ProductSalesByCustomerDTO>();
        }

        /// <summary>
        /// Product sales per user, with the delivery-note flag.
        /// </summary>
        public IEnumerable<ProductSalesByUserDTO> GetProductSalesByUserBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductSalesByUserReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesByUserDTO)));

            return query.List<ProductSalesByUserDTO>();
        }

        /// <summary>
        /// Runs InvitationsByBusinessDayReport for the range and groups and maps into
        /// InvitationsByBusinessDayDTO.
        /// </summary>
        public IEnumerable<InvitationsByBusinessDayDTO> GetInvitationsByUserBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("InvitationsByBusinessDayReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(InvitationsByBusinessDayDTO)));

            return query.List<InvitationsByBusinessDayDTO>();
        }

        /// <summary>
        /// Product sales per offer, with the delivery-note flag.
        /// </summary>
        public IEnumerable<ProductSalesByOfferDTO> GetProductSalesByOfferBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("ProductSalesByOfferReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesByOfferDTO)));

            return query.List<ProductSalesByOfferDTO>();
        }

        /// <summary>
        /// Both bounds are midnights, and nothing filters by group or warehouse.
        /// </summary>
        public IEnumerable<PurchaseDetailsBySupplierDTO> GetPurchaseDetailsBySupplierBetween(DateTime from, DateTime to)
        {
            var query = queryProvider.GetNamedQuery("PurchaseDetailsBySupplier")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date);

            query.SetResultTransformer(
                NHibernate.Transform.Transformers.AliasToBean(typeof(PurchaseDetailsBySupplierDTO)));

            return query.List<PurchaseDetailsBySupplierDTO>();
        }

        /// <summary>
        /// Workplace sales for the whole-day range and groups.
        /// </summary>
        public IEnumerable<WorkplaceSalesDTO> GetWorkplaceSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("WorkplaceSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(WorkplaceSalesDTO)));

            return query.List<WorkplaceSalesDTO>();
        }

        /// <summary>
        /// Inline SQL that lists appointments whose Date falls in the whole-day range. Each is tied
        /// to a workplace through its opening point of sale and that point of sale's group.
        /// Location joins the sale center and location names with '+', and on SQL Server with
        /// default settings that gives null when either side is null. Aliases are quoted so they
        /// match AppointmentsByDayDTO properties.
        /// </summary>
        public IEnumerable<AppointmentsByDayDTO> GetAppointmentsBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	a.Id ""Id"",
	a.Date ""Date"",
	w.Name ""Workplace"",
	a.CustomerFiscalName ""Customer"",
	a.Guests ""Companions"",
	a.SaleCenterName + '/' + a.SaleLocationName ""Location"",
	a.Status ""Status""
from
	Appointment a
	inner join Pos p
		on a.OpenerPosId = p.Id
	inner join PosGroup pg
		on p.GroupId = pg.Id
	inner join Workplace w
		on pg.WorkplaceId = w.Id
where
	a.[Date] between :from and :to
	and pg.Id in (:posGroupsIds)
")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            // The filter compares pg.Id, which the join makes equal to the point of sale's
            // GroupId.
            query.SetParameterList("posGroupsIds", posGroupsIds);
            query.SetResultTransformer(Transformers.AliasToBean(typeof(AppointmentsByDayDTO)));

            return query.List<AppointmentsByDayDTO>();
        }
        
        /// <summary>
        /// Binds one supplierId, both bounds as midnights, the warehouse list and two flags that
        /// pass straight to PurchasePricesReport.
        /// </summary>
        public IEnumerable<PurchasePricesDTO> GetPurchasePricesBetween(DateTime from, DateTime to, int supplierId, int[] warehouseIds, bool useDeliveryNotesAsPurchaseDataOrigin, bool includeProductsWithoutPurchases)
        {
            var query = queryProvider.GetNamedQuery("PurchasePricesReport")
                .SetParameter("supplierId", supplierId)
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date)
                .SetParameter("useDeliveryNotesAsPurchaseDataOrigin", useDeliveryNotesAsPurchaseDataOrigin)
                .SetParameter("includeProductsWithoutPurchases", includeProductsWithoutPurchases)
                .SetParameterList("warehouseIds", warehouseIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(PurchasePricesDTO)));

            return query.List<PurchasePricesDTO>();
        }

        /// <summary>
        /// Ticket counts per time frame, using the same parameter set as the other time-frame
        /// reports.
        /// </summary>
        public IEnumerable<TicketsByTimeFrameDTO> GetTicketsByTimeFrameBetween(DateTime from, DateTime to, int timeFrameGroupId, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("TicketsByTimeFrameReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes)
                .SetParameter("timeFrameGroupId", timeFrameGroupId)
                .SetParameterList("posGroupsIds", posGroupsIds);

            query.SetResultTransformer(Transformers.AliasToBean(typeof(TicketsByTimeFrameDTO)));

            return query.List<TicketsByTimeFrameDTO>();
        }

        /// <summary>
        /// Builds a day-by-user table of worked minutes, with one row per calendar day from from to
        /// to and one column per selected user. The rows are returned together with display column
        /// descriptions. Column names come from user names, so the SQL text is put together after
        /// reading those names and runs through the custom query executor.
        /// </summary>
        public CustomQueryResultDTO GetWorkedHoursByUser(DateTime @from, DateTime to, int[] userIds, int[] workplaceIds)
        {            
            // Reads the selected users' names in one query and sorts them in memory. That order
            // sets both the pivot columns and the display columns below, so the two line up. The
            // sort repeats on each enumeration, but the database is read once.
            var names = UnitOfWork.CurrentSession.QueryOver<User>().WhereRestrictionOn(x => x.Id).IsIn(userIds).Select(x => x.Name).List<string>().OrderBy(x => x);

            // Each name becomes a bracketed identifier, with any ']' doubled as SQL Server
            // requires inside brackets: A]B becomes [A]]B]. Each column is wrapped in coalesce,
            // such as coalesce([Ann], 0) as [Ann], so a day with no minutes for a user shows 0
            // instead of null.
            var coalescedRowsNames = string.Join(",", names.Select(x => "coalesce([{0}], 0) as [{0}]".F(x.Replace("]", "]]"))).ToArray());
            // Plain bracketed list for the pivot's IN clause, in the same sorted order.
            var pivotRowsNames = string.Join(",", names.Select(x => "[{0}]".F(x.Replace("]", "]]"))).ToArray());

            // The Dates CTE makes one row per day by adding the type 'P' numbers of
            // master.dbo.spt_values (0 to 2047) to @from and keeping results up to @to, so at most
            // 2048 days are listed. WorkedMinutes converts hours to minutes (7.5 gives 450) and
            // keeps periods clocked in or out at a point of sale in the chosen workplaces. The
            // left join from Dates keeps days without work, and the pivot sums minutes per user
            // per day.
            var queryString = @"
with Dates as (
	select dateadd(dd, datediff(dd,0, dateadd(day, number, @from)), 0) BusinessDay
	from 
		(select number from master.dbo.spt_values
		 where [type] = 'P'
		) n
	where dateadd(day, number, @from) <= @to
),
FilteredUsers as (
	select 
		Id UserId,
		Name UserName
	from 
		[User] u
	where 
		u.Id in (select Value from stringToInts(@userIds))
),
FilteredPos as (
	select 
		distinct p.Id PosId
	from 
		Pos p inner join PosGroup pg on pg.Id = p.GroupId
	where 
		pg.WorkplaceId in (select Value from stringToInts(@workplaceIds))
),
WorkedMinutes as (
	select 
		u.UserName UserName,
		w.BusinessDay BusinessDay,
		coalesce(w.WorkedHours * 60, 0) WorkedMinutes
	from 
		FilteredUsers u left outer join WorkingPeriod w on w.UserId = u.UserId
	where
		w.ClockInPosId in (select PosId from FilteredPos) or
		w.ClockOutPosId in (select PosId from FilteredPos)
)

select BusinessDay as BusinessDay, {0}
from (

	select 
		d.BusinessDay BusinessDay,
		w.UserName UserName,
		coalesce(w.WorkedMinutes, 0) WorkedMinutes
	from 
		Dates d left outer join WorkedMinutes w 
			on w.BusinessDay = d.BusinessDay 
) as sourceTable
pivot(
	sum(WorkedMinutes) for UserName in ({1})
) as pivotTable
order by BusinessDay
";

            // The executor takes parameters by name. Both id arrays go as comma-joined strings, so
            // users 3 and 7 become "3,7", which the query passes to stringToInts.
            var sqlParams = new Dictionary<string, object>
            {
                {"from", from},
                {"to", to},
                {"userIds", string.Join(",", userIds.Select(x => x.ToString()).ToArray())},
                {"workplaceIds", string.Join(",", workplaceIds.Select(x => x.ToString()).ToArray())},
            };


            // The query text has {0} and {1} slots. The select-list and pivot-list strings built
            // above are passed to F with it before execution.
            var data = customQueryExecutor.Execute(queryString.F(coalescedRowsNames, pivotRowsNames), sqlParams);

            // The first column shows BusinessDay as a date, fixed and centered, with a localized
            // label.
            var firstColumn = new CustomQueryColumnDTO { Alignment = CustomQueryColumnAlignment.Center, Fixed = true, Format = "asDate", Label = Localize.Text(Res.Doc.SQL_DATE_CLM), Name = "BusinessDay", Width = 100 };
            // One right-aligned column per user, in the pivot's sorted order. Each is named with
            // the raw user name so it matches the column the pivot returns, shows minutes with the
            // asMinutesAsHHmm format, and is totalled by summing.
            var concatColumns = new[] { firstColumn }.Concat(names.Select(x => new CustomQueryColumnDTO { Alignment = CustomQueryColumnAlignment.Right, Fixed = false, Format = "asMinutesAsHHmm", Label = x, Name = x, Width = 120, Totalizer = CustomQueryColumnTotalizer.Sum })).ToArray();

            // Data and Columns travel together, so a caller can render the table without knowing
            // the user list.
            return new CustomQueryResultDTO { Data = data, Columns = concatColumns };
        }

        /// <summary>
        /// Product preparation times for the whole-day range and groups.
        /// </summary>
        public IEnumerable<ProductPreparationTimeDTO> GetProductPreparationTimeBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("ProductPreparationTimeReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductPreparationTimeDTO)));

            return query.List<ProductPreparationTimeDTO>();
        }

        /// <summary>
        /// Binds product and warehouse ids with the whole-day range, plus a localized text for each
        /// kind of stock document, so any label the query builds from them follows the current
        /// localization.
        /// </summary>
        public IEnumerable<ProductHistoryDTO> GetProductHistory(int warehouseId, int productId, DateTime from, DateTime to)
        {
            var query = queryProvider.GetNamedQuery("ProductHistoryReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("productId", productId)
                .SetParameter("warehouseId", warehouseId)
                .SetParameter("SQL_PURCHASE_DOCUMENT", Localize.Text(Res.Doc.SQL_PURCHASE_DOCUMENT))
                .SetParameter("SQL_INVOICE_DOCUMENT", Localize.Text(Res.Doc.SQL_INVOICE_DOCUMENT))
                .SetParameter("SQL_DELIVERY_NOTE_DOCUMENT", Localize.Text(Res.Doc.SQL_DELIVERY_NOTE_DOCUMENT))
                .SetParameter("SQL_PREPARATION_DOCUMENT", Localize.Text(Res.Doc.SQL_PREPARATION_DOCUMENT))
                .SetParameter("SQL_PRODUCTION_DOCUMENT", Localize.Text(Res.Doc.SQL_PRODUCTION_DOCUMENT))
                .SetParameter("SQL_INVENTORY_DOCUMENT", Localize.Text(Res.Doc.SQL_INVENTORY_DOCUMENT))
                .SetParameter("SQL_STOCK_CHANGE_DOCUMENT", Localize.Text(Res.Doc.SQL_STOCK_CHANGE_DOCUMENT))
                .SetParameter("SQL_WAREHOUSE_TRANSFER_DOCUMENT", Localize.Text(Res.Doc.SQL_WAREHOUSE_TRANSFER_DOCUMENT))
                .SetParameter("SQL_WAREHOUSE_LOSS_DOCUMENT", Localize.Text(Res.Doc.SQL_WAREHOUSE_LOSS_DOCUMENT));


            query.SetResultTransformer(Transformers.AliasToBean(typeof(ProductHistoryDTO)));

            return query.List<ProductHistoryDTO>();
        }

        /// <summary>
        /// Virtual. Sales per sale location for the range and groups.
        /// </summary>
        public virtual IEnumerable<SaleLocationSalesDTO> GetSaleLocationSalesBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("SaleLocationSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(SaleLocationSalesDTO)));

            return query.List<SaleLocationSalesDTO>();
        }

        /// <summary>
        /// Virtual. Menu sales with the delivery-note flag.
        /// </summary>
        public virtual IEnumerable<MenuSalesDTO> GetMenuSalesBetween(DateTime from, DateTime to, int[] posGroupsIds, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("MenuSalesReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(MenuSalesDTO)));

            return query.List<MenuSalesDTO>();
        }

        /// <summary>
        /// Localized texts for the rate and cash discount types are bound as parameters alongside
        /// the range and groups.
        /// </summary>
        public IEnumerable<DiscountsByUserAndProductDTO> GetDiscountsByUserAndProductBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("DiscountsByUserAndProductReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("discountRateType", Localize.Text(Res.Doc.SQL_DISCOUNT_RATE_TYPE))
                .SetParameter("cashDiscountType", Localize.Text(Res.Doc.SQL_CASH_DISCOUNT_TYPE));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(DiscountsByUserAndProductDTO)));

            return query.List<DiscountsByUserAndProductDTO>();
        }

        /// <summary>
        /// Binds four localized texts: labels for line and ticket discounts, and names for manual
        /// cash and percentage discounts.
        /// </summary>
        public IEnumerable<DiscountsByUserAndTypeDTO> GetDiscountsByUserAndTypeBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("DiscountsByUserAndTypeReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("lineType", Localize.Text(Res.Doc.SQL_LINE_DISCOUNT_TYPE))
                .SetParameter("ticketType", Localize.Text(Res.Doc.SQL_TICKET_DISCOUNT_TYPE))
                .SetParameter("manualCashDiscountName", Localize.Text(Res.Doc.SQL_MANUAL_CASH_DISCOUNT_NAME))
                .SetParameter("manualDiscountPercentageName", Localize.Text(Res.Doc.SQL_MANUAL_DISCOUNT_PERCENTAGE_NAME));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(DiscountsByUserAndTypeDTO)));

            return query.List<DiscountsByUserAndTypeDTO>();
        }

        /// <summary>
        /// Category ids are joined with commas using the invariant culture, so they print as plain
        /// digits whatever the current culture is: 4, 12 and 30 give "4,12,30". That string goes
        /// into the query text itself, not into a bound parameter.
        /// </summary>
        public IEnumerable<CancellationsByUserReportDTO> GetCancellationsByUserBetween(DateTime from, DateTime to, int[] categoryIds, int[] posGroupsIds)
        {
            var categories = string.Join(",", categoryIds.Select(x => x.ToString(System.Globalization.CultureInfo.InvariantCulture)).ToArray());

            // RewriteQuery gets a function applying F to the query text with the category string.
            // Parameters are then set on the query it returns, so binding has to come after the
            // rewrite.
            var query = queryProvider.GetNamedQuery("CancellationsByUserReport")
                .RewriteQuery(UnitOfWork.CurrentSession, (q) => q.F(categories))
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("cancelledTicketText", Localize.Text(Res.Doc.SQL_CANCELLED_TICKET_NAME));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(CancellationsByUserReportDTO)));

            return query.List<CancellationsByUserReportDTO>();
        }

        /// <summary>
        /// Tips per user for the whole-day range and groups.
        /// </summary>
        public IEnumerable<TipsByUserDTO> GetTipsByUserBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("TipsByUserReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(TipsByUserDTO)));

            return query.List<TipsByUserDTO>();
        }
        /// <summary>
        /// This named query takes fromDate and toDate, not from and to. NHibernate rejects a
        /// parameter name the query does not declare, so these names must follow the query.
        /// </summary>
        public IEnumerable<InvoicesPerMonthThroughYearsDTO> GetInvoicesPerMonthThroughYearsBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = queryProvider.GetNamedQuery("GetInvoicesPerMonthThroughYears")
                .SetParameter("fromDate", from.Date)
                .SetParameter("toDate", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                 .SetResultTransformer(Transformers.AliasToBean<InvoicesPerMonthThroughYearsDTO>());

            return query.List<InvoicesPerMonthThroughYearsDTO>();
        }


        /// <summary>
        /// As in the stock report, both bounds become end-of-day moments: each day's Date, plus one
        /// day, minus one second.
        /// </summary>
        public IEnumerable<LotInReportDTO> GetLotsInStockBetween(DateTime from, DateTime to)
        {
            var query = queryProvider.GetNamedQuery("LotsInStock")
                .SetParameter("from", from.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetResultTransformer(Transformers.AliasToBean(typeof(LotInReportDTO)));

            return query.List<LotInReportDTO>();
        }

        /// <summary>
        /// Lots whose expiration falls in the whole-day range, with no group or warehouse filter.
        /// </summary>
        public IEnumerable<LotInReportDTO> GetLotsByExpirationDateBetween(DateTime from, DateTime to)
        {
            var query = queryProvider.GetNamedQuery("LotsByExpirationDate")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetResultTransformer(Transformers.AliasToBean(typeof(LotInReportDTO)));

            return query.List<LotInReportDTO>();
        }

        /// <summary>
        /// Inline SQL returning every column of unread scale sale items created in the whole-day
        /// range, so ScaleSaleItemDTO needs a settable property for each ScaleSaleItem column.
        /// HasBeenRead is compared with the string 'false', which SQL Server converts to bit 0. The
        /// subquery keeps workplaces that have scale sale items and belong to one of the given
        /// point-of-sale groups.
        /// </summary>
        public IEnumerable<ScaleSaleItemDTO> GetUnpaidScaleSaleBetween(DateTime from, DateTime to, int[] posGroupsIds)
        {
            var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
			SELECT *
			FROM 
				ScaleSaleItem sale
			WHERE 
				sale.CreationDate BETWEEN :from and :to
				AND	sale.HasBeenRead = 'false'
				AND sale.WorkplaceId in (
					select 
						sale.WorkplaceId 
					from 
						ScaleSaleItem sale
						inner join PosGroup pg on sale.WorkplaceId = pg.WorkplaceId
					where
						pg.Id in (:posGroupsIds)
				)")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetResultTransformer(Transformers.AliasToBean<ScaleSaleItemDTO>());

            return query.List<ScaleSaleItemDTO>();
        }

        public IEnumerable<SalesAnalyticsDTO> GetSalesAnalyticsBetween(DateTime from, DateTime to, int[] posGroupsIds, int timeFrameGroupId, bool includeDeliveryNotes)
        {
            var query = queryProvider.GetNamedQuery("SalesAnalyticsReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            // Separate SetParameter calls and chained calls both act on the same query variable,
            // so mixing the two styles binds the same values.
            query.SetParameter("timeFrameGroupId", timeFrameGroupId);
            query.SetParameter("includeDeliveryNotes", includeDeliveryNotes);

            // Five localized labels for manual discounts and line kinds are bound with the group
            // list before the transformer is set.
            query.SetParameterList("posGroupsIds", posGroupsIds)
                .SetParameter("SQL_MANUAL_DISCOUNT", Localize.Text(Res.Doc.SQL_MANUAL_DISCOUNT))
                .SetParameter("SQL_LINE_TYPE_ADDIN", Localize.Text(Res.Doc.SQL_LINE_TYPE_ADDIN))
                .SetParameter("SQL_LINE_TYPE_LINE", Localize.Text(Res.Doc.SQL_LINE_TYPE_LINE))
                .SetParameter("SQL_LINE_TYPE_MENU", Localize.Text(Res.Doc.SQL_LINE_TYPE_MENU))
                .SetParameter("SQL_LINE_TYPE_MENU_ITEM", Localize.Text(Res.Doc.SQL_LINE_TYPE_MENU_ITEM))
                .SetResultTransformer(Transformers.AliasToBean<SalesAnalyticsDTO>());

            return query.List<SalesAnalyticsDTO>();
        }

        /// <summary>
        /// Purchase analytics for the whole-day range, filtered by a warehouse list rather than
        /// point-of-sale groups.
        /// </summary>
        public IEnumerable<PurchasesAnalyticsDTO> GetPurchasesAnalyticsBetween(DateTime from, DateTime to, int[] warehouseIds)
        {
            var query = queryProvider.GetNamedQuery("PurchasesAnalyticsReport")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1));

            query.SetParameterList("warehouseIds", warehouseIds)
                .SetResultTransformer(Transformers.AliasToBean<PurchasesAnalyticsDTO>());

            return query.List<PurchasesAnalyticsDTO>();
        }
    }
}
