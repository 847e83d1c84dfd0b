/*
 * Supplies the figures for the cash and sales reports of a point-of-sale system. These are running
 * balances per payment method, payment totals split by document origin, document totals, tips,
 * cash movements, and statistics per user, product and sale centre. Many report kinds have one
 * public overload for a master terminal and one for a Workplace; these mostly turn their argument
 * into terminal ids through PosIdsOf and hand them to an int[] overload that runs the query. The
 * queries are named queries from queryProvider, or SQL, criteria and QueryOver queries on
 * UnitOfWork.CurrentSession, and NHibernate result transformers map their rows to the entry types.
 * Several methods rerun the BalanceReportUserPayments query and split its rows in memory by
 * PaymentOrigin.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using NHibernate;
using NHibernate.Transform;
using System;
using System.Collections.Generic;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using CALVILIO.Common.System;
using System.Linq;
using System.Linq.Expressions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    /// <summary>
    /// Holds only its three dependencies and no per-call state, so each report call stands on its
    /// own apart from the session it reads from.
    /// </summary>
    public class NHBalanceReportDAO : IBalanceReportDAO
    {
        /// <summary>
        /// Both arguments are stored as given; the position repository is not among them and is
        /// created by its field initializer instead.
        /// </summary>
        public NHBalanceReportDAO(IQueryProvider queryProvider, ITakeOutOrdersDAO takeOutOrdersDAO)
        {
            this.queryProvider = queryProvider;
            this.takeOutOrdersDAO = takeOutOrdersDAO;
        }

        /// <summary>
        /// Builds the running balance for each payment method from the opening of the day up to
        /// now, to the second. It covers the master and all its slaves.
        /// </summary>
        public IEnumerable<PaymentMethodBalance> GetCurrentBalances(PosBase master)
        {
            // OpenDate is the lower bound of the query, so it only has meaning while the day is
            // open.
            Check.Require(master.IsDayOpened, "No se pueden obtener los arqueos actuales si el TPV está cerrado");
            // Every master overload starts with this same check before resolving terminal ids.
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");

            // The payment rows are not filtered by PaymentOrigin here, so payments of every origin
            // feed the balance. AliasToBean fills UserPaymentsAccountEntry by matching the query's
            // column aliases to its property names.
            var userPayments = queryProvider.GetNamedQuery("BalanceReportUserPayments")
                .SetParameter("from", master.OpenDate)
                .SetParameter("to", SystemTime.NowTruncToSeconds())
                .SetParameterList("posIds", PosIdsOf(master))
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserPaymentsAccountEntry)))
                .List<UserPaymentsAccountEntry>();

            // The methods are materialised once because the array is searched for the cash method,
            // again inside every payment group, and again when zero rows are added. A lazy
            // sequence would rerun the criteria query each time.
            var allPaymentMethods = GetAllPaymentMethods().ToArray();
            // Single throws unless exactly one non-deleted method has IsCash set. The cash row
            // uses the terminal's initial and current amounts, so drawer movements that are not
            // payments are reflected in it.
            var cashBalance = new PaymentMethodBalance(allPaymentMethods.Single(x => x.IsCash), master.InitialAmount, master.CurrentAmount, decimal.Zero);
            // Groups are keyed by the method name carried on each payment row, not by id, which is
            // why the lookup below has to match on Name.
            var balances = userPayments
                .GroupBy(x => x.PaymentMethod)
                .Select(group =>
                {
                    // SingleOrDefault also throws when two live methods share the same Name, so
                    // names must be unique among the non-deleted methods for this report to work.
                    var method = allPaymentMethods.SingleOrDefault(x => x.Name == group.Key);

                    // A payment row whose method name has no live PaymentMethod stops the report
                    // here. GetAllPaymentMethods leaves out methods with a DeletionDate, so a
                    // payment under a deleted or renamed method fails this check.
                    Check.Assert(method != null, "No se encuentra la forma de pago {0}. Es posible que se haya borrado o cambiado el nombre.".F(group.Key));

                    // Non-cash methods are rebuilt from the summed payments, and the tip is added
                    // only when IncludeTipInBalance is set. Example: 40 paid plus a tip of 2 gives
                    // 42 with the flag and 40 without it. Cash rows all map to the one shared
                    // cashBalance, whose figures come from the terminal and not from the payments.
                    return !method.IsCash ? new PaymentMethodBalance(method, decimal.Zero, group.Sum(x => x.Amount + (method.IncludeTipInBalance ? x.Tip : decimal.Zero)), decimal.Zero) : cashBalance;
                })
                .Where(x => x.Method.IncludeInBalance)
                .ToList();

            // The cash row is always present, even when no cash payment was taken since the day
            // opened. It is still added when the cash method has IncludeInBalance off, because
            // this step runs after that filter.
            if (!balances.Any(x => x.IsCash))
            {
                balances.Add(cashBalance);
            }

            // Every live method with IncludeInBalance gets a row, zero-filled when it had no
            // payments, so the report lists a fixed set of methods. Equals is used here, while the
            // lookup above matches by Name.
            allPaymentMethods
                .Where(method => method.IncludeInBalance && !balances.Any(balance => balance.Method.Equals(method)))
                .ToList()
                .ForEach(method => balances.Add(new PaymentMethodBalance(method, decimal.Zero, decimal.Zero, decimal.Zero)));
            // Priority sets the display order, and Id breaks ties so the order stays stable
            // between runs.
            return balances
                .OrderBy(x => x.Method.Priority)
                .ThenBy(x => x.Method.Id)
                .ToArray();
        }

        /// <summary>
        /// Master overloads like this one only check the terminal and resolve master plus slave
        /// ids. The query itself lives in the int[] overload of the same name.
        /// </summary>
        public IEnumerable<TableCompanionSummaryEntry> GetTableCompanionSummaries(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetTableCompanionSummaries(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<DeliveryPersonAccountEntry> GetDeliveryPersonsStatus(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetDeliveryPersonsStatus(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<SalesBySaleCenterEntry> GetSalesBySaleCenter(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetSalesBySaleCenter(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<PaymentAccountEntry> GetSalesOrderPaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetSalesOrderPaymentAccountEntries(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<PaymentAccountEntry> GetInvoicePaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetInvoicePaymentAccountEntries(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<TipsByPaymentMethodEntry> GetTipAccountEntries(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetTipAccountEntries(PosIdsOf(master), beginDate, endDate);
        }

        /// <summary>
        /// Per payment method, BaseAmounts sums PaidAmount minus ChangeAmount over all payments,
        /// while TipsOperations and TipsAmounts count only payments whose TipAmount is not zero;
        /// TotalAmount adds the two. Example: three payments of 50, 30 and 20 with change 0, 0 and
        /// 5, one carrying a tip of 3, give BaseOperations 3, BaseAmounts 95, TipsOperations 1,
        /// TipsAmounts 3 and TotalAmount 98. A method is listed when it is live with RegisterTip
        /// set, or when it had tips in the range. BETWEEN includes both bounds.
        /// </summary>
        public IEnumerable<TipsByPaymentMethodEntry> GetTipAccountEntries(int[] posIds, DateTime beginDate, DateTime endDate)
        {
            // AliasToBeanConstructor maps the columns by position to the six-parameter
            // constructor. The select list must keep its order: Description, BaseOperations,
            // BaseAmounts, TipsOperations, TipsAmounts, TotalAmount.
            var constructor = typeof(TipsByPaymentMethodEntry).GetConstructors().Single(x => x.GetParameters().Length == 6);

            // The first branch takes payments made directly on the invoice, and the second takes
            // prepayments on the tickets the invoice groups. UNION drops duplicates, so a
            // payment that matches both branches is counted once; it compares only the columns
            // used, as a text column (ExtraInformation) cannot be compared on SQL Server.
            var result = UnitOfWork.CurrentSession.CreateSQLQuery(@"
with DocumentPayments as (
	-- Últimos pagos de la factura
	select p.Id, p.MethodId, p.""Date"", p.PosId, p.PaidAmount, p.ChangeAmount, p.TipAmount
	from 
		DocumentPayment p inner join Invoice i on i.Id = p.InvoiceId
	where
		p.""Date"" between :from and :to and
		p.PosId in (:posIds)
	-- Los prepagos de la factura
	union
	select dp.Id, dp.MethodId, dp.""Date"", dp.PosId, dp.PaidAmount, dp.ChangeAmount, dp.TipAmount
	from 
		Invoice i
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join DocumentPayment dp on dp.TicketId = ii.TicketId
    where
		dp.""Date"" between :from and :to and
		dp.PosId in (:posIds)
),
TotalTips as (
	select 
		p.MethodId, count(p.Id) Operations, sum(p.TipAmount) TipAmount
	from 
		DocumentPayments p 
	where
		p.""Date"" between :from and :to and
		p.PosId in (:posIds)  
		and p.TipAmount <> 0
	group by p.MethodId
),
TotalPayments as (
	select
		p.MethodId, count(p.Id) BaseOperations, sum(p.PaidAmount - p.ChangeAmount) BaseAmount
	from
		DocumentPayments p
	where
		p.""Date"" between :from and :to and
		p.PosId in (:posIds)
	group by p.MethodId
)
select 
	pm.Name Description,
	isnull(tp.BaseOperations, 0) BaseOperations,
	isnull(tp.BaseAmount, 0) BaseAmounts,
	isnull(tt.Operations, 0) TipsOperations,
	isnull(tt.TipAmount, 0) TipsAmounts,
	(isnull(tp.BaseAmount, 0) + isnull(tt.TipAmount, 0)) TotalAmount
from 
	PaymentMethod pm 
	left outer join TotalPayments tp on pm.Id = tp.MethodId
	left outer join TotalTips tt on pm.Id =  tt.MethodId
where
	(pm.RegisterTip = 1 and pm.DeletionDate is null) or tt.TipAmount <> 0")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .List<TipsByPaymentMethodEntry>();

            return result;
        }

        public IEnumerable<PaymentAccountEntry> GetDeliveryNotesPaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetDeliveryNotesPaymentAccountEntries(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<PaymentAccountEntry> GetTicketPaymentAccountEntries(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetTicketPaymentAccountEntries(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<AccountEntry> GetCashTransactions(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetCashTransactions(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<ProductSalesEntry> GetProductSales(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            // The business day and the delivery-note option come from the master itself; the
            // Workplace overload receives the business day from its caller instead.
            return GetProductSales(PosIdsOf(master), master.GetBusinessDay(), fromDate, toDate, master.ReportOptions.UseDeliveryNoteData);
        }

        public IEnumerable<ProductReturnsEntry> GetProductReturns(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetProductReturns(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<UserSalesEntry> GetUserSales(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetUserSales(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<UserPaymentEntry> GetUserPayments(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetUserPayments(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<PendingOperationsEntry> GetPendingOperations(PosBase master)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            // PosIdsOf already includes the slaves, so concatenating them again repeats their ids.
            // Inside the SQL IN list the duplicates do no harm.
            return GetPendingOperations((int[]) PosIdsOf(master).Concat(master.Slaves.Select(x => x.Id)).ToArray());
        }

        public IEnumerable<InvitationsByUserEntry> GetInvitationsByUser(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetInvitationsByUser(PosIdsOf(master), fromDate, toDate);
        }

        public IEnumerable<DiscountsByUserEntry> GetDiscountsByUser(PosBase pos, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!pos.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            // Unlike the other master overloads, only the master's own id is used here, so the
            // slaves' discounts are not counted.
            return GetDiscountsByUser(pos.Id.AsArray(), fromDate, toDate);
        }

        public IEnumerable<CancellationsByUserEntry> GetCancellationsByUser(PosBase master, DateTime fromDate, DateTime toDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            return GetCancellationsByUser(PosIdsOf(master), fromDate, toDate);
        }

        public AccountEntry GetTotalTaxesAccountEntry(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            // The constructor is picked by its parameter count. With 2 parameters it takes
            // Description and Amount, in the order of the SQL columns. Adding another AccountEntry
            // constructor with the same count makes Single throw.
            var constructor = typeof(AccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 2);

            // These document totals filter on master.Id alone and not on PosIdsOf. When no invoice
            // falls in the range, sum returns NULL for Amount.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	'Impuestos Totales' as Description,
	sum(Tax) as Amount
from 
	Invoice i
where i.CreationDate between :from and :to and i.PosId = :posId")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameter("posId", master.Id)
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .UniqueResult<AccountEntry>();
        }

        /// <summary>
        /// There is no Type filter here, so invoices of every kind, refund types included, are
        /// counted and summed. The 3-parameter AccountEntry constructor receives Description, Count
        /// and Amount in the order the SQL selects them.
        /// </summary>
        public AccountEntry GetTotalSalesAccountEntry(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            var constructor = typeof(AccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 3);

            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	'Facturación Total' as Description,
	count(i.Id) as Count,
	sum(Net) as Amount
from 
	Invoice i
where i.CreationDate between :from and :to and i.PosId = :posId")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameter("posId", master.Id)
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .UniqueResult<AccountEntry>();
        }

        /// <summary>
        /// Only StandardInvoice and BasicInvoice rows count here. GetTotalRefundsAccountEntry runs
        /// the same query for the refund types, and both read the master's own invoices by
        /// master.Id.
        /// </summary>
        public AccountEntry GetTotalInvoicesAccountEntry(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            var constructor = typeof(AccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 3);

            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	'Total Ventas' as Description,
	count(i.Id) as Count,
	sum(Net) as Amount
from 
	Invoice i
where			
	i.Type in (:invoiceTypes)
	and i.CreationDate between :from and :to
	and i.PosId = :posId")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameter("posId", master.Id)
                .SetParameterList("invoiceTypes", new[] { DocumentType.StandardInvoice, DocumentType.BasicInvoice })
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .UniqueResult<AccountEntry>();
        }

        /// <summary>
        /// Same shape as the invoice total, with BasicRefund and StandardRefund as the types. Like
        /// the other document totals, it reads only invoices stored under the master's id and none
        /// of its slaves'.
        /// </summary>
        public AccountEntry GetTotalRefundsAccountEntry(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            var constructor = typeof(AccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 3);

            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	'Total Devoluciones' as Description,
	count(i.Id) as Count,
	sum(Net) as Amount
from 
	Invoice i
where			
	i.Type in (:invoiceTypes)
	and i.CreationDate between :from and :to
	and i.PosId = :posId")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameter("posId", master.Id)
                .SetParameterList("invoiceTypes", new[] { DocumentType.BasicRefund, DocumentType.StandardRefund })
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .UniqueResult<AccountEntry>();
        }

        /// <summary>
        /// Counts DeliveryNote rows by their own CreationDate for the master id alone. With no rows
        /// in range the count is 0 and the sum is NULL.
        /// </summary>
        public AccountEntry GetTotalDeliveryNotesAccountEntry(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            var constructor = typeof (AccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 3);

            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	'Total Albaranes' as Description,
	count(dn.Id) as Count,
	sum(Net) as Amount
from 
	DeliveryNote dn
where			
	dn.CreationDate between :from and :to
	and dn.PosId = :posId")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameter("posId", master.Id)
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .UniqueResult<AccountEntry>();
        }

        /// <summary>
        /// The inner join to Ticket also drops any sales order whose TicketId matches no ticket.
        /// The terminal filter is on the order's PosId, while the date comes from the ticket.
        /// </summary>
        public AccountEntry GetTotalSalesOrdersAccountEntry(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            var constructor = typeof(AccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 3);

            // The date filter goes through the ticket's FrozenDate, so an order whose ticket was
            // never frozen is left out.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select
	'Total Pedidos' as Description,
	count(so.Id) as Count,
	sum(so.Net) as Amount
from 
	SalesOrder so inner join Ticket t on so.TicketId = t.Id
where			
	-- El SalesOrder no tiene CreationDate (no sé por qué), pero puedo basarme en la fecha de 
	-- congelación del ticket asociado
	t.FrozenDate between :from and :to
	and so.PosId = :posId")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameter("posId", master.Id)
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .UniqueResult<AccountEntry>();
        }

        public decimal GetTotalTipsAmountToExtractFromCashdrawer(PosBase master, DateTime beginDate, DateTime endDate)
        {
            Check.Require(!master.IsSlave, "Los informes de caja siempre van sobre TPVs maestros");
            // Unlike the invoice totals above, this amount covers the master and all its slaves.
            return GetTotalTipsAmountToExtractFromCashdrawer(PosIdsOf(master), beginDate, endDate);
        }

        /// <summary>
        /// Sums the tips paid with methods flagged ExtractTipFromCashdrawer. isnull makes an empty
        /// range return 0 rather than NULL, so UniqueResult&lt;decimal&gt; still gets a value.
        /// </summary>
        private decimal GetTotalTipsAmountToExtractFromCashdrawer(int[] posIds, DateTime beginDate, DateTime endDate)
        {
            // No result transformer is set, because the query yields one scalar column that
            // UniqueResult<decimal> returns directly.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
	select 
		isnull(sum(p.TipAmount), 0) as Amount
	from 
		DocumentPayment p inner join PaymentMethod m on m.Id = p.MethodId
	where
		p.""Date"" between :from and :to and
		p.PosId in (:posIds) and 
		p.TipAmount <> 0 and
		m.ExtractTipFromCashdrawer = 1")
            .SetParameter("from", beginDate)
            .SetParameter("to", endDate)
            .SetParameterList("posIds", posIds)
            .UniqueResult<decimal>();
        }

        /// <summary>
        /// Workplace overloads need no slave check. Their ids come from the repository, which
        /// returns every terminal of the workplace, deleted ones included.
        /// </summary>
        public IEnumerable<TableCompanionSummaryEntry> GetTableCompanionSummaries(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetTableCompanionSummaries(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<DeliveryPersonAccountEntry> GetDeliveryPersonsStatus(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetDeliveryPersonsStatus(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<SalesBySaleCenterEntry> GetSalesBySaleCenter(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetSalesBySaleCenter(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<PaymentAccountEntry> GetSalesOrderPaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetSalesOrderPaymentAccountEntries(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<PaymentAccountEntry> GetInvoicePaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetInvoicePaymentAccountEntries(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<PaymentAccountEntry> GetDeliveryNotesPaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetDeliveryNotesPaymentAccountEntries(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<PaymentAccountEntry> GetTicketPaymentAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetTicketPaymentAccountEntries(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<AccountEntry> GetCashTransactions(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetCashTransactions(PosIdsOf(workplace), fromDate, toDate);
        }
        
        public IEnumerable<ProductSalesEntry> GetProductSales(Workplace workplace, DateTime businessDay, DateTime fromDate, DateTime toDate)
        {
            // Here the delivery-note option is read from the workplace rather than from a
            // terminal's ReportOptions.
            return GetProductSales(PosIdsOf(workplace), businessDay, fromDate, toDate, workplace.UseDeliveryNoteData);
        }

        public IEnumerable<ProductReturnsEntry> GetProductReturns(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetProductReturns(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<UserSalesEntry> GetUserSales(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetUserSales(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<UserPaymentEntry> GetUserPayments(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetUserPayments(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<InvitationsByUserEntry> GetInvitationsByUser(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetInvitationsByUser(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<DiscountsByUserEntry> GetDiscountsByUser(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetDiscountsByUser(PosIdsOf(workplace), fromDate, toDate);
        }

        public IEnumerable<CancellationsByUserEntry> GetCancellationsByUser(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetCancellationsByUser(PosIdsOf(workplace), fromDate, toDate);
        }

        /// <summary>
        /// Tax entries exist only in a Workplace form. Rows map to TaxEntry by column alias over
        /// every terminal of the workplace.
        /// </summary>
        public IEnumerable<TaxEntry> GetSystemTaxEntries(Workplace workplace, DateTime from, DateTime to)
        {
            return queryProvider.GetNamedQuery("SystemTaxEntries")
                .SetParameter("from", from)
                .SetParameter("to", to)
                .SetParameterList("posIds", PosIdsOf(workplace))
                .SetResultTransformer(Transformers.AliasToBean(typeof(TaxEntry)))
                .List<TaxEntry>();
        }

        /// <summary>
        /// Returns one row per invoice series, in descending series order, and the five columns
        /// feed the five-parameter constructor by position. FirstNumber and LastNumber are only the
        /// extremes and say nothing about gaps: numbers 10, 11 and 14 in one series give 10, 14 and
        /// a Counter of 3.
        /// </summary>
        public IEnumerable<SystemReceiptSummary> GetSystemDocumentsSummary(Workplace workplace, DateTime from, DateTime to)
        {
            var constructor = typeof(SystemReceiptSummary).GetConstructors().Single(x => x.GetParameters().Length == 5);

            var result = UnitOfWork.CurrentSession.CreateSQLQuery(@"
SELECT
	i.Serie as Serie,
	MIN(i.Number) as FirstNumber,
	MAX(i.Number) as LastNumber,
	count(i.Id) as Counter,
	SUM(i.Net) as NetAmount
FROM 
	Invoice i
WHERE
	(i.CreationDate between :from and :to) AND
	(i.posId in (:posIds))
GROUP BY
	i.Serie
ORDER BY
	i.Serie DESC")
            .SetParameter("from", from)
            .SetParameter("to", to)
            .SetParameterList("posIds", PosIdsOf(workplace))
            .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
            .List<SystemReceiptSummary>();

            return result;
        }

        public IEnumerable<TipsByPaymentMethodEntry> GetTipAccountEntries(Workplace workplace, DateTime fromDate, DateTime toDate)
        {
            return GetTipAccountEntries(PosIdsOf(workplace), fromDate, toDate);
        }

        /// <summary>
        /// Pending operations take no date range, so only the terminal ids reach the named query.
        /// </summary>
        public IEnumerable<PendingOperationsEntry> GetPendingOperationsEntries(Workplace workplace)
        {
            return GetPendingOperations(PosIdsOf(workplace));
        }

        private int[] PosIdsOf(Workplace workplace)
        {
            // The ids of deleted terminals are kept on purpose, so documents they recorded in the
            // period still appear in workplace reports.
            return posRepository.GetPosIdsByWorkplaceIncludingDeleted(workplace);
        }

        private int[] PosIdsOf(PosBase pos)
        {
            // The master id comes first, followed by each slave id. A terminal with no slaves
            // gives a one-element array.
            return ((int[])pos.Id.AsArray()).Concat(pos.Slaves.Select(x => x.Id).ToArray()).ToArray();
        }

        /// <summary>
        /// DistinctRootEntity removes the repeated roots that mapped joins can return, so each live
        /// method appears once.
        /// </summary>
        private IEnumerable<PaymentMethod> GetAllPaymentMethods()
        {
            return UnitOfWork.CurrentSession
               .CreateCriteria<PaymentMethod>()
               .Add(Restrictions.IsNull("DeletionDate"))
               .SetResultTransformer(Transformers.DistinctRootEntity)
               .List<PaymentMethod>();
        }

        /// <summary>
        /// Each entry's amount is the Amount of the matching payment rows summed per method name,
        /// and its count is the number of those rows; tips are not added. Example: two invoice rows
        /// of 10 and 15 under one method give an entry of 25 with a count of 2.
        /// </summary>
        private IEnumerable<PaymentAccountEntry> GetInvoicePaymentAccountEntries(int[] posIds, DateTime beginDate, DateTime toDate)
        {
            // Each origin-specific method reruns this same named query and then throws away the
            // rows of other origins. A report that asks for several origins therefore queries the
            // payments once per origin.
            var userPayments = queryProvider.GetNamedQuery("BalanceReportUserPayments")
                .SetParameter("from", beginDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserPaymentsAccountEntry)))
                .List<UserPaymentsAccountEntry>();

            // Only rows from direct invoice payments are kept here. The other PaymentOrigin values
            // are reported by their own methods. IsCash is read from the first row of each group.
            var result = userPayments
                 .Where(x => x.PaymentOrigin == PaymentOrigin.Invoice)
                 .GroupBy(x => x.PaymentMethod)
                 .Select(x => new PaymentAccountEntry(x.Key, x.Sum(y => y.Amount), x.FirstOrDefault().IsCash, x.Count()))
                 .ToList();

            // Every live method with no payments gets a zero row, matched by name. Rows for
            // deleted methods that did have payments are kept.
            GetAllPaymentMethods().Each(p =>
                       {
                           // Description holds the method name taken from the payment rows, so
                           // this is an exact string comparison, and the same rule decides whether
                           // a method already has a row.
                           if (!result.Any(x => x.Description == p.Name))
                           {
                               result.Add(new PaymentAccountEntry(p.Name, 0, p.IsCash, 0));
                           }
                       });

            // These lists are sorted by name, unlike the current balances, which are sorted by
            // Priority.
            return result.OrderBy(x => x.Description).ToList();
        }

        /// <summary>
        /// Follows the same steps as the invoice variant, keeping only rows whose origin is
        /// SalesOrder.
        /// </summary>
        private IEnumerable<PaymentAccountEntry> GetSalesOrderPaymentAccountEntries(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            var userPayments = queryProvider.GetNamedQuery("BalanceReportUserPayments")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserPaymentsAccountEntry)))
                .List<UserPaymentsAccountEntry>();

            // PreInvoice payments are the payments on sales orders.
            var result = userPayments
                 .Where(x => x.PaymentOrigin == PaymentOrigin.SalesOrder)
                 .GroupBy(x => x.PaymentMethod)
                 .Select(x => new PaymentAccountEntry(x.Key, x.Sum(y => y.Amount), x.FirstOrDefault().IsCash, x.Count()))
                 .ToList();

            // Zero rows take the live method's IsCash flag and a count of 0.
            GetAllPaymentMethods().Each(p =>
            {
                if (!result.Any(x => x.Description == p.Name))
                {
                    result.Add(new PaymentAccountEntry(p.Name, 0, p.IsCash, 0));
                }
            });

            return result.OrderBy(x => x.Description).ToList();
        }

        /// <summary>
        /// Delivery-note payments get the same grouping, zero-filling and name ordering as the
        /// invoice variant.
        /// </summary>
        private IEnumerable<PaymentAccountEntry> GetDeliveryNotesPaymentAccountEntries(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            var userPayments = queryProvider.GetNamedQuery("BalanceReportUserPayments")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserPaymentsAccountEntry)))
                .List<UserPaymentsAccountEntry>();

            // FirstOrDefault cannot return null inside a group, since every group holds at least
            // one row.
            var result = userPayments
                 .Where(x => x.PaymentOrigin == PaymentOrigin.DeliveryNote)
                 .GroupBy(x => x.PaymentMethod)
                 .Select(x => new PaymentAccountEntry(x.Key, x.Sum(y => y.Amount), x.FirstOrDefault().IsCash, x.Count()))
                 .ToList();

            GetAllPaymentMethods().Each(p =>
            {
                if (!result.Any(x => x.Description == p.Name))
                {
                    result.Add(new PaymentAccountEntry(p.Name, 0, p.IsCash, 0));
                }
            });

            // This one returns an array where its sibling methods return a List. Either way the
            // caller gets an IEnumerable.
            return result.OrderBy(x => x.Description).ToArray();
        }

        /// <summary>
        /// Reads CashTransaction entities for the given terminals whose Date falls in the range,
        /// inclusive at both ends, and projects only Description and Amount. This int[] form is
        /// public and performs no slave check.
        /// </summary>
        public IEnumerable<AccountEntry> GetCashTransactions(int[] posIds, DateTime beginDate, DateTime endDate)
        {
            // The two selected columns, Description and then Amount, feed the two-parameter
            // constructor in that order.
            var constructor = typeof(AccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 2);

            var result = UnitOfWork.CurrentSession.QueryOver<CashTransaction>()
                .WhereRestrictionOn(x => x.Date).IsBetween(beginDate).And(endDate)
                .WhereRestrictionOn(x => x.Pos.Id).IsIn(posIds)
                .SelectList(lst => lst
                .Select(x => x.Description)
                .Select(x => x.Amount))
                .TransformUsing(Transformers.AliasToBeanConstructor(constructor))
                .List<AccountEntry>();

            return result;
        }
        
        /// <summary>
        /// businessDay and useDeliveryNoteData are bound as extra parameters of the named query
        /// next to the from/to range.
        /// </summary>
        public IEnumerable<ProductSalesEntry> GetProductSales(int[] posIds, DateTime businessDay, DateTime fromDate, DateTime toDate, bool useDeliveryNoteData)
        {
            var result = queryProvider.GetNamedQuery("BalanceReportProductSales")
                .SetParameter("businessDay", businessDay)
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameter("useDeliveryNoteData", useDeliveryNoteData)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductSalesEntry)))
                .List<ProductSalesEntry>();
            return result;
        }

        private IEnumerable<ProductReturnsEntry> GetProductReturns(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            // This and the following named-query methods share one pattern. They bind the range
            // and the terminal ids, then let AliasToBean set each property whose name matches a
            // column alias.
            var result = queryProvider.GetNamedQuery("BalanceReportProductReturns")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductReturnsEntry)))
                .List<ProductReturnsEntry>();
            return result;
        }

        private IEnumerable<TableCompanionSummaryEntry> GetTableCompanionSummaries(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            var result = queryProvider.GetNamedQuery("BalanceReportTableCompanionSummaries")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(TableCompanionSummaryEntry)))
                .List<TableCompanionSummaryEntry>();
            return result;
        }

        private IEnumerable<InvitationsByUserEntry> GetInvitationsByUser(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            var result = queryProvider.GetNamedQuery("BalanceReportInvitationsByUser")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(InvitationsByUserEntry)))
                .List<InvitationsByUserEntry>();
            return result;
        }

        private IEnumerable<CancellationsByUserEntry> GetCancellationsByUser(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            var result = queryProvider.GetNamedQuery("BalanceReportCancellationsByUser")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(CancellationsByUserEntry)))
                .List<CancellationsByUserEntry>();
            return result;
        }

        private IEnumerable<DiscountsByUserEntry> GetDiscountsByUser(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            var result = queryProvider.GetNamedQuery("BalanceReportDiscountsByUser")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(DiscountsByUserEntry)))
                .List<DiscountsByUserEntry>();
            return result;
        }

        private IEnumerable<PendingOperationsEntry> GetPendingOperations(int[] posIds)
        {
            var result = queryProvider.GetNamedQuery("BalanceReportPendingOperations")
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(PendingOperationsEntry)))
                .List<PendingOperationsEntry>();
            return result;
        }

        private IEnumerable<PaymentAccountEntry> GetTicketPaymentAccountEntries(int[] posIds, DateTime beginDate, DateTime endDate)
        {
            var userPayments = queryProvider.GetNamedQuery("BalanceReportUserPayments")
                .SetParameter("from", beginDate)
                .SetParameter("to", endDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserPaymentsAccountEntry)))
                .List<UserPaymentsAccountEntry>();

            // Payments whose origin is Ticket are grouped, zero-filled for live methods without
            // payments, and sorted by name like the other origin methods.
            var result = userPayments.Where(x => x.PaymentOrigin == PaymentOrigin.Ticket).GroupBy(x => x.PaymentMethod).Select(x => new PaymentAccountEntry(x.Key, x.Sum(y => y.Amount), x.FirstOrDefault().IsCash, x.Count())).ToList();

            GetAllPaymentMethods().Each(p =>
                {
                    if (!result.Any(x => x.Description == p.Name))
                        result.Add(new PaymentAccountEntry(p.Name, 0, p.IsCash, 0));
                });

            return result.OrderBy(x => x.Description).ToList();
        }

        /// <summary>
        /// A ticket counts only once it is invoiced, because the date and terminal filters apply to
        /// the invoice, not the ticket. Rows are grouped by sc.Name, so two centres with the same
        /// name share one row.
        /// </summary>
        public IEnumerable<SalesBySaleCenterEntry> GetSalesBySaleCenter(int[] posIds, DateTime from, DateTime to)
        {
            // Operations counts distinct invoices, so an invoice that covers several tickets of
            // the same centre is counted once. The Total is summed from the ticket nets.
            var result = UnitOfWork.CurrentSession.CreateSQLQuery(@"
				select 
					sc.Name as ""SaleCenterName"",
					count(distinct i.Id) as ""Operations"",
					sum(t.Net) as ""Total""
				from
					Ticket t
					inner join SaleCenter sc on
						t.SaleCenterId = sc.Id
					inner join InvoiceItem ii on 
						ii.TicketId = t.Id
					inner join Invoice i on
						i.Id = ii.InvoiceId
				where
					(i.CreationDate between :from and :to) and 
					 i.PosId in (:posIds)
				group by 
					sc.Name")
               .SetParameter("from", from)
               .SetParameter("to", to)
                .SetParameterList("posIds", posIds)
               .SetResultTransformer(Transformers.AliasToBean(typeof(SalesBySaleCenterEntry)))
               .List<SalesBySaleCenterEntry>();
            return result;
        }

        private IEnumerable<UserSalesEntry> GetUserSales(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            var result = queryProvider.GetNamedQuery("BalanceReportUserSales")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserSalesEntry)))
                .List<UserSalesEntry>();
            return result;
        }

        private IEnumerable<UserPaymentEntry> GetUserPayments(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            // The grouping runs lazily, so it happens each time the caller enumerates the result.
            // The query itself is run once, before grouping starts.
            return queryProvider.GetNamedQuery("BalanceReportUserPayments")
                .SetParameter("from", fromDate)
                .SetParameter("to", toDate)
                .SetParameterList("posIds", posIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserPaymentsAccountEntry)))
                .List<UserPaymentsAccountEntry>()
                .GroupBy(x => x.UserName)
                .Select(groupByUser =>
                    {
                        // Inside each user the amounts and tips are grouped by payment method, and
                        // the count is the number of payment rows.
                        var collectedPayments = groupByUser
                            .GroupBy(x => x.PaymentMethod)
                            .Select(x => new CollectedPaymentEntry(x.Key, x.Sum(y => y.Amount), x.Sum(y => y.Tip), x.Count()))
                            .OrderBy(x => x.PaymentMethod)
                            .ToList();

                        // User rows follow the order in which each user first appears in the query
                        // result, since GroupBy keeps first-seen order. The method rows inside
                        // each user are sorted by name.
                        return new UserPaymentEntry(groupByUser.Key, collectedPayments);
                    });
        }

        /// <summary>
        /// The ids are converted to Maybe&lt;int[]&gt; for the take-out orders DAO. ToArray builds
        /// every entry before returning, so the caller gets a finished array.
        /// </summary>
        private IEnumerable<DeliveryPersonAccountEntry> GetDeliveryPersonsStatus(int[] posIds, DateTime fromDate, DateTime toDate)
        {
            return takeOutOrdersDAO
            .GetDeliveryPersons(fromDate, toDate, (Maybe<int[]>)posIds)
            .Select(x => new DeliveryPersonAccountEntry(x.UserName, x.DeliveringOrders, x.DeliveredOrders, x.Balance))
            .ToArray();
        }

        /// <summary>
        /// This repository is created here directly and is not passed in through the constructor
        /// like the other dependencies.
        /// </summary>
        private readonly NHPosRepository posRepository = new NHPosRepository();
        /// <summary>
        /// Used only by GetDeliveryPersonsStatus.
        /// </summary>
        private readonly ITakeOutOrdersDAO takeOutOrdersDAO;
        /// <summary>
        /// Source of the named queries. The inline SQL, criteria and QueryOver queries do not use
        /// it and go to UnitOfWork.CurrentSession directly.
        /// </summary>
        private readonly IQueryProvider queryProvider;
}
}
