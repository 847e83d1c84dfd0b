/*
 * Reads the figures behind dashboard widgets, such as sales, tickets, payments, occupancy, stock
 * value and purchasing, and maps them onto DTOs. Almost every method runs hand-written SQL Server
 * queries on UnitOfWork.CurrentSession, so each result depends on the session that property
 * exposes at call time. Occupancy is the exception and goes through the injected IOccupancyQuery.
 * Period wrappers take today from SystemTime and pass a date range to a range-taking method.
 * Heat-map methods pair a per-day series with per-weekday, per-hour slot averages. Sales and
 * ticket queries filter by workplace through Pos and PosGroup, and stock queries filter by
 * warehouse id.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Server.Services;
using NHibernate.Transform;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    /// <summary>
    /// Holds no state besides the occupancy query. Each result depends only on the arguments, the
    /// clock read through SystemTime and the database contents at the time of the call.
    /// </summary>
    public class NHWidgetDAO : IWidgetDAO
    {
        /// <summary>
        /// Source of the per-row occupancy figures. It is the only dependency given through the
        /// constructor; every other method reaches the database through UnitOfWork.CurrentSession
        /// instead.
        /// </summary>
        private readonly IOccupancyQuery query;

        /// <summary>
        /// Occupancy across several workplaces. Only their ids are passed on and saleCenterId stays
        /// null, so the query receives a workplace filter alone.
        /// </summary>
        public OccupancyWidgetDTO GetOccupancy(Workplace[] workplaces)
        {
            var workplaceIds = workplaces.Select(x => x.Id).ToArray();
            return GetOccupancyByWorkplaceAndSaleCenter(workplaceIds);
        }

        /// <summary>
        /// Occupancy for one sale center. The workplace id list stays null and only the sale center
        /// id is set, so the query applies that single filter.
        /// </summary>
        public OccupancyWidgetDTO GetOccupancy(SaleCenter saleCenter)
        {
            return GetOccupancyByWorkplaceAndSaleCenter(saleCenterId: saleCenter.Id);
        }

        /// <summary>
        /// Both filters are optional parameters, so the two public overloads can share this body.
        /// Guests, pending amount and tickets are plain sums over the rows. The percentage comes
        /// from the summed location counts, not from averaging per-row percentages, so a row with
        /// many locations weighs more than one with few.
        /// </summary>
        private OccupancyWidgetDTO GetOccupancyByWorkplaceAndSaleCenter(int[] workplaceIds = null, int? saleCenterId = null)
        {
            // ToArray runs the query once and keeps the rows. The array is read by five separate
            // Sum calls below, and without materializing it each Sum could enumerate the query's
            // result again.
            var rows = query.Execute(workplaceIds, saleCenterId).ToArray();
            var sumLocationInUse = rows.Sum(x => x.LocationsInUse);
            var sumTotalLocations = rows.Sum(x => x.TotalLocations);
            // The percentage multiplies before dividing. For example, 7 locations in use out of 20
            // gives 700 / 20 = 35. When no locations exist at all, the result is set to 0 instead
            // of dividing by zero.
            return new OccupancyWidgetDTO()
            {
                Guests = rows.Sum(x => x.Guests),
                PendingAmount = rows.Sum(x => x.PendingAmount),
                Tickets = rows.Sum(x => x.Tickets),
                Percentage = sumTotalLocations == 0 ? 0 : (100 * sumLocationInUse) / sumTotalLocations
            };
        }

        public NHWidgetDAO(IOccupancyQuery query)
        {
            this.query = query;
        }

        /// <summary>
        /// Returns four totals that all end today. They start at today, at the start of the week,
        /// at the start of the month and at the start of the year, as the date extensions compute
        /// them. Each total is a separate GetSales round trip to the database.
        /// </summary>
        public SalesWidgetDTO GetSales(Workplace[] workplaces)
        {
            return new SalesWidgetDTO()
            {
                Today = GetSales(SystemTime.Today(), SystemTime.Today(), workplaces),
                ThisWeek = GetSales(SystemTime.Today().StartOfWeek(), SystemTime.Today(), workplaces),
                ThisMonth = GetSales(SystemTime.Today().StartOfMonth(), SystemTime.Today(), workplaces),
                ThisYear = GetSales(SystemTime.Today().StartOfYear(), SystemTime.Today(), workplaces)
            };
        }

        /// <summary>
        /// Lists the users who were active today at one workplace, together with the net amounts
        /// they recorded through product-sale lines and through invoices. The result comes straight
        /// from the SQL aliases mapped onto UserWidgetDTO properties.
        /// </summary>
        public UserWidgetDTO[] GetUsers(Workplace workplace)
        {
            // The two CTEs each produce one net total per user for the day. The outer query starts
            // from AuditEvent, so a user appears only if they have at least one audit event today
            // at a POS of this workplace, even when they have sales. Max over the CTE columns only
            // carries each user's single value through the grouping, and Max of the event time
            // gives LastActivity. Each date filter truncates its column to midnight with the
            // dateadd/datediff pair and compares the result with :from, so only a midnight value
            // of from can match.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with LinesByUser as (
	select UserId, sum(NetAmount) LinesNetAmount
	from 
		ProductSales ps
		inner join PosGroup pg
			on ps.PosGroupId = pg.Id
	where 
		dateadd(dd, datediff(dd, 0, ps.BusinessDay), 0) = :from and 
		pg.WorkplaceId = :workplaceId
	group by UserId
),
InvoicesByUser as (
	select UserId, sum(Net) InvoicesNetAmount
	from 
		Invoice i
		inner join Pos p
			on i.PosId = p.Id
		inner join PosGroup pg
			on p.GroupId =  pg.Id
	where 
		dateadd(dd, datediff(dd, 0, i.BusinessDay), 0) = :from and 
		pg.WorkplaceId = :workplaceId
	group by UserId
)
select 
	u.Name ""UserName"",
	u.StyleImageId ""ImageId"",
	u.StyleBackColor ""Color"",
	Max(lbu.LinesNetAmount) ""LinesByUser"",
	Max(ibu.InvoicesNetAmount) ""InvoicesByUser"",
	up.Name ""ProfileName"",
	Max(e.""Time"") ""LastActivity""
from 
	AuditEvent e
	inner join ""User"" u 
		on e.UserId = u.Id
	left join LinesByUser lbu
		on lbu.UserId = u.Id
	left join InvoicesByUser ibu
		on ibu.UserId = u.Id
	inner join UserProfile up
		on u.ProfileId = up.Id
	inner join Pos p
		on e.PosId = p.Id
	inner join PosGroup pg
		on p.Groupid = pg.Id
where
	dateadd(dd, datediff(dd, 0, e.""Time""), 0) = :from and
	pg.WorkplaceId = :workplaceId
group by 
	u.Name,
	u.StyleImageId,
	u.StyleBackColor,
	up.Name
")
                .SetParameter("from", SystemTime.Today())
                .SetParameter("workplaceId", workplace.Id)
                .SetResultTransformer(Transformers.AliasToBean(typeof(UserWidgetDTO)))
                .List<UserWidgetDTO>()
                .ToArray();
        }

        /// <summary>
        /// Pairs yesterday's 24 hourly amounts with today's. Both series come from GetHourlySales.
        /// Yesterday's slots all lie before the current hour, so they hold amounts or 0; today's
        /// later hours come back null.
        /// </summary>
        public PeriodSalesWidgetDTO GetTodaySales(Workplace[] workplaces)
        {
            var currentDay = SystemTime.Today();
            var previousDay = currentDay.AddDays(-1);
            return new PeriodSalesWidgetDTO()
            {
                Previous = GetHourlySales(workplaces, previousDay),
                Current = GetHourlySales(workplaces, currentDay)
            };
        }

        /// <summary>
        /// Compares the current week with the week that contains the day seven days earlier. Both
        /// ranges come from StartOfWeek and EndOfWeek, so each series has one value per day of its
        /// week. Days of the current week that come after today are null.
        /// </summary>
        public PeriodSalesWidgetDTO GetWeekSales(Workplace[] workplaces)
        {
            var currentDay = SystemTime.Today();
            var previousDay = currentDay.AddDays(-7);
            return new PeriodSalesWidgetDTO()
            {
                Previous = GetDailySales(workplaces, previousDay.StartOfWeek(), previousDay.EndOfWeek()),
                Current = GetDailySales(workplaces, currentDay.StartOfWeek(), currentDay.EndOfWeek())
            };
        }

        /// <summary>
        /// Returns one series per calendar year, with one value per month. In the current year's
        /// series, months after the current month are null; in the previous year's series, empty
        /// months are 0.
        /// </summary>
        public PeriodSalesWidgetDTO GetYearSales(Workplace[] workplaces)
        {
            var currentYear = SystemTime.Today();
            var previousYear = currentYear.AddYears(-1);
            return new PeriodSalesWidgetDTO()
            {
                Previous = GetMonthlySales(workplaces, previousYear.StartOfYear(), previousYear.EndOfYear()),
                Current = GetMonthlySales(workplaces, currentYear.StartOfYear(), currentYear.EndOfYear())
            };
        }

        /// <summary>
        /// The previous range is the current month's range moved back 28 days, which is exactly
        /// four weeks. The two series therefore have the same number of days, and each point falls
        /// on the same weekday as the point it is compared with. The shifted range usually spans
        /// parts of two calendar months.
        /// </summary>
        public PeriodSalesWidgetDTO GetMonthSales(Workplace[] workplaces)
        {
            var currentMonth = SystemTime.Today();
            return new PeriodSalesWidgetDTO()
            {
                Previous = GetDailySales(workplaces, currentMonth.StartOfMonth().AddDays(-28), currentMonth.EndOfMonth().AddDays(-28)),
                Current = GetDailySales(workplaces, currentMonth.StartOfMonth(), currentMonth.EndOfMonth())
            };
        }


        /// <summary>
        /// From and to are both today, so only invoices whose business day equals that value are
        /// counted.
        /// </summary>
        public PaymentSalesWidgetDTO[] GetTodayPaymentSales(Workplace[] workplaces)
        {
            return GetPaymentSales(workplaces, SystemTime.Today(), SystemTime.Today());
        }

        /// <summary>
        /// These three wrappers end at today rather than at the end of the period, so each one
        /// reports the period so far.
        /// </summary>
        public PaymentSalesWidgetDTO[] GetWeekPaymentSales(Workplace[] workplaces)
        {
            return GetPaymentSales(workplaces, SystemTime.Today().StartOfWeek(), SystemTime.Today());
        }

        public PaymentSalesWidgetDTO[] GetMonthPaymentSales(Workplace[] workplaces)
        {
            return GetPaymentSales(workplaces, SystemTime.Today().StartOfMonth(), SystemTime.Today());
        }

        public PaymentSalesWidgetDTO[] GetYearPaymentSales(Workplace[] workplaces)
        {
            return GetPaymentSales(workplaces, SystemTime.Today().StartOfYear(), SystemTime.Today());
        }

        /// <summary>
        /// Returns one row per payment method usable at the given workplaces, with the amount
        /// actually kept (paid minus change) between from and to inclusive. Methods with no sales
        /// get 0.
        /// </summary>
        public PaymentSalesWidgetDTO[] GetPaymentSales(Workplace[] workplaces, DateTime from, DateTime to)
        {
            // The extra -1 keeps the id list non-empty. With an empty workplaces array, the IN
            // clause still receives one value instead of none. The same pattern recurs in the
            // other methods that take workplace or warehouse arrays.
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // Methods lists the payment methods linked to a POS group of these workplaces, plus
            // those flagged for all groups; distinct removes repeats from multiple group links.
            // Sales adds payments reached two ways: through the tickets inside each invoice, and
            // directly through the invoice. Union all keeps both sets, so a payment found both
            // ways would be counted twice. The final where drops deleted methods unless they have
            // sales in the range. OPTION(RECOMPILE) makes SQL Server build a fresh plan for each
            // set of parameter values.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"

with Methods as (
	select 
		distinct pm.Id, pm.Name, pm.DeletionDate 
	from 
		PaymentMethod pm 
			left outer join PaymentMethodPosGroups pmpg on pmpg.PaymentMethodId = pm.Id
			left outer join PosGroup pg on pg.Id = pmpg.PosGroupId
	where
		pg.WorkplaceId in (:workplaceIds) or pm.ValidForAllPosGroups = 1
),

Sales as (
select 
	x.PaymentMethodId as MethodId,
	SUM(x.PaidAmount) as Amount
	from (
			-- Prepagos
			select
				
				dp.MethodId as PaymentMethodId,
				dp.PaidAmount - dp.ChangeAmount as PaidAmount
			from
				Invoice i
				inner join InvoiceItem ii on i.Id = ii.InvoiceId
				inner join DocumentPayment dp on ii.TicketId = dp.TicketId
				inner join Pos p on i.PosId = p.Id 
				inner join PosGroup pg on p.GroupId = pg.Id
			where
				i.BusinessDay between :from and :to and
				pg.WorkplaceId in (:workplaceIds)
			
			union all	
			-- Pagos finales
			select
			
				dp.MethodId as PaymentMethodId,
				dp.PaidAmount - dp.ChangeAmount as PaidAmount
			from
				Invoice i
				inner join DocumentPayment dp on i.Id = dp.InvoiceId
				inner join Pos p on i.PosId = p.Id 
				inner join PosGroup pg on p.GroupId = pg.Id
			where
				i.BusinessDay between :from and :to and
				pg.WorkplaceId in (:workplaceIds)
				) x 
				group by x.PaymentMethodId
)

select
	m.Name as Name,
	isnull(s.Amount, 0) as Amount
from 
	Methods m left outer join Sales s on m.Id = s.MethodId
where
	m.DeletionDate is null or s.Amount is not null 
order by 
	m.Name
OPTION(RECOMPILE)
")
                .SetParameter("from", from)
                .SetParameter("to", to)
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(PaymentSalesWidgetDTO)))
                .List<PaymentSalesWidgetDTO>().ToArray();
        }

        /// <summary>
        /// Returns major-group totals for today. The three wrappers below differ only in their
        /// start date, and all of them end today.
        /// </summary>
        public MajorGroupSalesWidgetDTO[] GetTodayMajorGroupSales(Workplace[] workplaces)
        {
            return GetMajorGroupSales(workplaces, SystemTime.Today(), SystemTime.Today());
        }

        public MajorGroupSalesWidgetDTO[] GetWeekMajorGroupSales(Workplace[] workplaces)
        {
            return GetMajorGroupSales(workplaces, SystemTime.Today().StartOfWeek(), SystemTime.Today());
        }

        public MajorGroupSalesWidgetDTO[] GetMonthMajorGroupSales(Workplace[] workplaces)
        {
            return GetMajorGroupSales(workplaces, SystemTime.Today().StartOfMonth(), SystemTime.Today());
        }

        public MajorGroupSalesWidgetDTO[] GetYearMajorGroupSales(Workplace[] workplaces)
        {
            return GetMajorGroupSales(workplaces, SystemTime.Today().StartOfYear(), SystemTime.Today());
        }

        /// <summary>
        /// Returns gross sales and cost for each major group over business days from..to inclusive.
        /// Sales whose product has no major group are collected under a row named '--'.
        /// </summary>
        public MajorGroupSalesWidgetDTO[] GetMajorGroupSales(Workplace[] workplaces, DateTime from, DateTime to)
        {
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // The MajorGroups CTE adds a synthetic group with Id 0 and name '--'. Sales maps
            // missing groups to 0 through isnull, so that synthetic row catches them. The group
            // comes from the parent family when the parent has one, otherwise from the product's
            // own family; for example, a family with group 5 under a parent with group 2 counts
            // under 2. The left joins keep sale lines that have no format, product or family. Cost
            // is quantity times ProductCostPrice as stored on each sale line. Deleted groups
            // appear only if they have sales.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with MajorGroups as (
	select 0 as Id, '--' as Name, null as DeletionDate
	union all
	select Id as Id, Name as Name, DeletionDate from MajorGroup
),

Sales as (
	select
		isnull(m.Id, 0) as MajorGroupId,
		sum(ps.GrossAmount) as Gross,
		sum(ps.Quantity*ps.ProductCostPrice) as TotalCost
	from 
		ProductSales ps 
		inner join Pos pos on ps.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
		left outer join SaleFormat s on s.Id = ps.SaleFormatId
		left outer join Product p on p.Id = s.ProductId
		left outer join	Family fam on fam.Id = p.FamilyId
		left outer join Family parent on parent.Id = fam.ParentFamilyId
		left outer join MajorGroup m on m.Id = coalesce(parent.MajorGroupId, fam.MajorGroupId)
	where
		ps.BusinessDay between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
	group by 
		m.Id
)

select
	m.Name as Name,
	isnull(s.Gross, 0) as Gross,
	isnull(s.TotalCost, 0) as TotalCost
from 
	MajorGroups m left outer join Sales s on m.Id = s.MajorGroupId
where
	m.DeletionDate is null or s.Gross is not null 
order by 
	m.Name
OPTION(RECOMPILE)
")
                .SetParameter("from", from)
                .SetParameter("to", to)
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(MajorGroupSalesWidgetDTO)))
                .List<MajorGroupSalesWidgetDTO>().ToArray();
        }


        /// <summary>
        /// Returns one nullable net amount per day from from to to, in date order. Days up to and
        /// including today with no invoices give 0, and later days give null, so a chart can stop
        /// at today.
        /// </summary>
        public decimal?[] GetDailySales(Workplace[] workplaces, DateTime from, DateTime to)
        {
            // Marks where the series stops having values. A day counts as past when its midnight
            // is earlier than this instant, so today itself receives 0 rather than null when it
            // has no sales.
            var now = SystemTime.NowTruncToSeconds();
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // Days draws consecutive numbers from spt_values and keeps datediff + 1 of them, so a
            // range of Monday to Sunday yields 7 rows starting at from. Sales are grouped by the
            // exact BusinessDay value and joined by equality. A day therefore matches only
            // invoices whose BusinessDay equals the generated value, which is from plus whole
            // days.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Days as (
	select top (datediff(day, :from, :to )+1) 
		dateadd(day, number, :from) BusinessDay
	from 
		[master].dbo.spt_values 
	where 
		[type] = N'P' 
	order by number
),

Sales as (
	select 
		i.BusinessDay BusinessDay,
		sum(i.Net) Amount
	from Invoice i 
		inner join Pos p
			on i.PosId = p.Id
		inner join PosGroup pg
			on p.GroupId = pg.Id
	where 
		i.BusinessDay between :from and :to 
		and pg.WorkplaceId in (:workplaceIds)
	group by
		i.BusinessDay
)

select
	coalesce(s.Amount, case when d.BusinessDay < :now then 0 else null end)
from 
	Days d left outer join Sales s
		on s.BusinessDay = d.BusinessDay
order by d.BusinessDay")
                .SetParameter("from", from)
                .SetParameter("to", to)
                .SetParameter("now", now)
                .SetParameterList("workplaceIds", workplaceIds)
                .List<decimal?>()
                .ToArray();
            
        }

        /// <summary>
        /// Returns 24 nullable hourly net amounts for the day starting at day. Invoices are
        /// bucketed by their CreationDate hour, not by business day, and day must be a midnight
        /// value for the slots to line up with the buckets.
        /// </summary>
        private decimal?[] GetHourlySales(Workplace[] workplaces, DateTime day)
        {
            var now = SystemTime.NowTruncToSeconds();
            now = new DateTime(now.Year, now.Month, now.Day, now.Hour, 59, 59); // para no usar la hora actual sino la última de la hora X
            // Same -1 padding as elsewhere, so an empty workplaces array still produces a valid IN
            // list.
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // Hour slots are day plus 0 to 23 hours. Invoices are limited to day through one
            // second before day plus 24 hours and truncated to their hour. For example, at 14:20
            // now is 14:59:59: slots up to 14:00 give their amount or 0, and slots from 15:00 on
            // give null.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	coalesce(s.Amount, case when h.hour <= :now then 0 else null end)
from (
	select dateadd(hour, number, :from) Hour
	from [master].dbo.spt_values
	where [type] = N'P' and number < 24 
) h left outer join (
	select 
		dateadd(hour, datediff(hour, 0, i.CreationDate), 0) Hour,
		sum(i.Net) Amount
	from Invoice i 
		inner join Pos p
			on i.PosId = p.Id
		inner join PosGroup pg
			on p.GroupId = pg.Id
	where 
		i.CreationDate >= :from 
		and i.CreationDate <= dateadd(SECOND, -1, dateadd(hour, 24, :from))
		and pg.WorkplaceId in (:workplaceIds) 
	group by
		dateadd(hour, datediff(hour, 0, CreationDate), 0)
) s on s.Hour = h.Hour
order by 
	h.Hour")
                    .SetParameter("from", day)
                    .SetParameter("now", now)
                    .SetParameterList("workplaceIds", workplaceIds)
                    .List<decimal?>()
                    .ToArray();
        }

        /// <summary>
        /// Returns one nullable net amount per calendar month from from to to. Months after the
        /// current month give null, and past or current months with no invoices give 0.
        /// </summary>
        public decimal?[] GetMonthlySales(Workplace[] workplaces, DateTime from, DateTime to)
        {
            var today = SystemTime.Today();
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // InvoicesByMonth totals every invoice of these workplaces by year and month. Only the
            // join with Dates limits the output to the requested months. Dates yields
            // datediff(month) + 1 rows, so from and to in January and December give 12. The null
            // test compares year first and then month, so a month in an earlier year with a higher
            // month number still gets 0.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with 
	InvoicesByMonth as (
		select 
			year(i.BusinessDay) TheYear,
			month(i.BusinessDay) TheMonth,
			sum(i.Net) Net
		from
			Invoice i
			inner join Pos p
				on i.PosId = p.Id
			inner join PosGroup pg
				on p.GroupId = pg.Id
		where
			pg.WorkplaceId in (:workplaceIds)
		group by 
			year(i.BusinessDay),
			month(i.BusinessDay) 
	),
	Dates as (
		select top (datediff(month, :fromDate, :toDate) + 1) 
			year(dateadd(month, number, :fromDate)) TheYear,
			month(dateadd(month, number, :fromDate)) TheMonth
		from 
			[master].dbo.spt_values 
		where 
			[type] = N'P' 
		order by number
	)
select
	coalesce(
		inv.Net, 
		case when dates.TheYear > year(:today) or (dates.TheYear = year(:today) and dates.TheMonth > month(:today)) 
			then null 
		else 0 end)
from 
	Dates dates
	left outer join InvoicesByMonth inv
		on dates.TheYear = inv.TheYear 
		and dates.TheMonth = inv.TheMonth
order by 
	dates.TheYear, dates.TheMonth")
                .SetParameter("fromDate", from)
                .SetParameter("toDate", to)
                .SetParameter("today", today)
                .SetParameterList("workplaceIds", workplaceIds)
                .List<decimal?>()
                .ToArray();
        }

        /// <summary>
        /// Returns the total invoice net for business days from..to inclusive at the given
        /// workplaces.
        /// </summary>
        public decimal GetSales(DateTime from, DateTime to, Workplace[] workplaces)
        {
            
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // The single sum comes back as the query's only value through UniqueResult. When no
            // invoice matches, the SQL sum itself is NULL.
            return
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	sum(i.Net)
from 
	Invoice i 
	inner join Pos p
		on i.PosId = p.Id
	inner join PosGroup pg
		on p.GroupId = pg.Id
where
	i.BusinessDay between :from and :to and
	pg.WorkplaceId in (:workplaceIds)
OPTION(RECOMPILE)")
                    .SetParameterList("workplaceIds", workplaceIds)
                    .SetParameter("from", from)
                    .SetParameter("to", to)
                    .UniqueResult<decimal>();
        }

        /// <summary>
        /// Returns today's ticket summary across the given workplaces. The figures are a count, an
        /// average net, an average duration in hours, an amount per table companion and a total
        /// companion count.
        /// </summary>
        public TicketsWidgetDTO GetTickets(Workplace[] workplaces)
        {
            // The ticket filter runs from this value to EndOfDay of it, which covers today's
            // tickets by their CreationDate.
            var now = SystemTime.Today();
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // TicketIds collects tickets reached through delivery notes or invoice items at these
            // workplaces, and union removes duplicates so a ticket in both lists counts once.
            // Duration skips negative-net tickets in both numerator and denominator: tickets
            // lasting 30 and 90 minutes give (0.5 + 1.5) / 2 = 1.00 hour. For the per-companion
            // amount, a negative ticket subtracts its companions: net 100 with 4 companions plus a
            // refund of -25 with 1 gives (100 - 25) / (4 - 1) = 25. nullif and isnull turn a zero
            // denominator into 0.
            return
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
with TicketIds as (
		select 
			n.TicketId Id
		from
			DeliveryNote n 
			inner join Ticket t on t.Id = n.TicketId 
			inner join Pos pos on n.PosId = pos.Id
			inner join PosGroup pg on pos.GroupId = pg.Id
		where 
			t.CreationDate between :from and :to and
			pg.WorkplaceId in (:workplaceIds)
	union
		select 
			ii.TicketId Id
		from
			Invoice i 
			inner join InvoiceItem ii on ii.InvoiceId = i.Id
			inner join Ticket t on t.Id = ii.TicketId 
			inner join Pos pos on i.PosId = pos.Id
			inner join PosGroup pg on pos.GroupId = pg.Id
		where 
			t.CreationDate between :from and :to and
			pg.WorkplaceId in (:workplaceIds)
)
select 
	count(t.Id) as TicketCount,
	round(avg(t.Net), 2) as AvgTicketAmount,
	isnull(round(sum(case when t.Net < 0 then 0.0 else datediff(minute, t.CreationDate, t.FrozenDate)/60.0 end) / nullif(sum(case when t.Net < 0 then 0.0 else 1.0 end), 0), 2), 0) as AvgTicketDuration,
	isnull(round(sum(case when t.TableCompanions is null then 0 else t.Net end)/nullif(sum(case when t.Net < 0 then -t.TableCompanions else t.TableCompanions end), 0),2), 0) as AvgTableCompanionsTicketAmount,
	sum(case when t.TableCompanions is null then 0 else case when t.Net < 0 then -t.TableCompanions else t.TableCompanions end end) as TableCompanionsCount
from
	Ticket t inner join TicketIds tIds on tIds.Id = t.Id
")
                    .SetParameter("from", now)
                    .SetParameter("to", now.EndOfDay())
                    .SetParameterList("workplaceIds", workplaceIds)
                    .SetResultTransformer(Transformers.AliasToBean(typeof(TicketsWidgetDTO)))
                    .UniqueResult<TicketsWidgetDTO>();
        }


        /// <summary>
        /// Heat map of ticket counts for the given workplaces. Days holds one value per date in the
        /// range, and DayOfWeekAndHours holds the average per weekday and hour slot. The two parts
        /// are built by two separate queries.
        /// </summary>
        public HeatMapDTO GetTicketsHeatMap(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours)
        {
            return new HeatMapDTO
            {
                Days = GetTicketsPerDay(workplaces, from, to),
                DayOfWeekAndHours = GetTicketsPerDayOfWeekAndHour(workplaces, from, to, includeHalfHours)
            };
        }

        /// <summary>
        /// Returns, for each weekday, hour and optional half-hour slot, the average number of
        /// tickets on the dates that had tickets in that slot. Dates with no tickets in a slot are
        /// not counted.
        /// </summary>
        public KpiPerDayOfWeekAndHourDTO[] GetTicketsPerDayOfWeekAndHour(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours)
        {
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // set datefirst 1 makes Monday weekday 1 and Sunday 7 for datepart(weekday). HourPart
            // is minute / 30 when half hours are on, giving 0 or 1, and minute / 60 otherwise,
            // which is always 0; 13:45 falls in hour 13, part 1. Tickets counts per date and slot.
            // The outer query divides by the number of such dates, so two Mondays with 4 and 6
            // tickets at 13:00 give 5. The cast avoids integer division: 3 / 2 gives 1.50, not 1.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
set datefirst 1;

with TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
),
Tickets as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		datepart(weekday, t.CreationDate) [DayOfWeek],
		datepart(hour, t.CreationDate) [Hour],
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end [HourPart],
		count(t.Id) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0),
		datepart(weekday, t.CreationDate),
		datepart(hour, t.CreationDate),
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end
)
select
	x.[DayOfWeek] as [DayOfWeek],
	x.[Hour] as [Hour],
	x.[HourPart] as [HourPart],
	round(sum(x.Value)/cast(count(x.[Date]) as decimal), 2) as [Value]
from
	Tickets x 
group by
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
order by 
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("includeHalfHours", includeHalfHours)
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayOfWeekAndHourDTO)))
                .List<KpiPerDayOfWeekAndHourDTO>()
                .ToArray();
        }

        /// <summary>
        /// Returns one ticket count per date from from to to, with 0 for dates that have no
        /// tickets.
        /// </summary>
        public KpiPerDayDTO[] GetTicketsPerDay(Workplace[] workplaces, DateTime from, DateTime to)
        {
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // Dates adds whole days to the start-of-day from for as long as the result stays
            // within the end-of-day to, so every calendar day in the range gets a row. Tickets are
            // grouped by their CreationDate truncated to midnight, which makes them equal to the
            // generated dates in the join.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Dates as (
	select dateadd(day, number, :from) as [Date]
	from [master].dbo.spt_values 
	where 
		[type] = N'P' 
		and dateadd(day, number, :from) <= :to
),
TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
),
Tickets as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		count(t.Id) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0)
)
select
	d.[Date] as [Day],
	cast(coalesce(t.Value, 0) as decimal) as [Value]
from
	Dates d 
	left join Tickets t on t.[Date] = d.[date]
order by
	d.[Date]

")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayDTO)))
                .List<KpiPerDayDTO>()
                .ToArray();
        }

        /// <summary>
        /// Same pairing as the ticket heat map, but filtered by one optional workplace id. A null
        /// id makes each workplace condition true, which covers every workplace.
        /// </summary>
        public HeatMapDTO GetAvgTableCompanionsTicketAmountHeatMap(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours)
        {
            return new HeatMapDTO
            {
                Days = GetAvgTableCompanionsTicketAmountPerDay(workplaceId, from, to),
                DayOfWeekAndHours = GetAvgTableCompanionsTicketAmountPerDayOfWeekAndHour(workplaceId, from, to, includeHalfHours)
            };
        }

        /// <summary>
        /// Returns the net per table companion for each date. Dates without tickets give 0.
        /// </summary>
        public KpiPerDayDTO[] GetAvgTableCompanionsTicketAmountPerDay(int? workplaceId, DateTime from, DateTime to)
        {
            // The ratio follows the same rules as in GetTickets: tickets with no companions add no
            // net, and negative tickets subtract their companions. The result is computed per day.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Dates as (
	select dateadd(day, number, :from) as [Date]
	from [master].dbo.spt_values 
	where 
		[type] = N'P' 
		and dateadd(day, number, :from) <= :to
),
TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
),
AvgTableCompanionsTicketAmount as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		isnull(round(sum(case when t.TableCompanions is null then 0 else t.Net end)/nullif(sum(case when t.Net < 0 then -t.TableCompanions else t.TableCompanions end), 0),2), 0) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0)
)
select
	d.[Date] as [Day],
	coalesce(t.Value, 0) as [Value]
from
	Dates d 
	left join AvgTableCompanionsTicketAmount t on t.[Date] = d.[date]
order by
	d.[Date]

")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("workplaceId", workplaceId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayDTO)))
                .List<KpiPerDayDTO>()
                .ToArray();
        }


        /// <summary>
        /// Returns, for each weekday and hour slot, the average of the daily per-companion amounts.
        /// Each date that has tickets in the slot contributes one value.
        /// </summary>
        public KpiPerDayOfWeekAndHourDTO[] GetAvgTableCompanionsTicketAmountPerDayOfWeekAndHour(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours)
        {
            // Each Date, slot row holds one day's per-companion ratio. The outer division averages
            // those ratios across dates, so a busy day weighs the same as a quiet one. For
            // example, ratios of 20 and 30 on two Mondays give 25 whatever their ticket counts.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
set datefirst 1;

with TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
),
AvgTableCompanionsTicketAmount as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		datepart(weekday, t.CreationDate) [DayOfWeek],
		datepart(hour, t.CreationDate) [Hour],
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end [HourPart],
		isnull(round(sum(case when t.TableCompanions is null then 0 else t.Net end)/nullif(sum(case when t.Net < 0 then -t.TableCompanions else t.TableCompanions end), 0),2), 0) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0),
		datepart(weekday, t.CreationDate),
		datepart(hour, t.CreationDate),
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end
)
select
	x.[DayOfWeek] as [DayOfWeek],
	x.[Hour] as [Hour],
	x.[HourPart] as [HourPart],
	round(sum(x.Value)/count(x.[Date]), 2) as [Value]
from
	AvgTableCompanionsTicketAmount x 
group by
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
order by 
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("includeHalfHours", includeHalfHours)
                .SetParameter("workplaceId", workplaceId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayOfWeekAndHourDTO)))
                .List<KpiPerDayOfWeekAndHourDTO>()
                .ToArray();
        }

        /// <summary>
        /// Heat map of table-companion counts for one optional workplace, where a null id means all
        /// workplaces.
        /// </summary>
        public HeatMapDTO GetTableCompanionsHeatMap(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours)
        {
            return new HeatMapDTO
            {
                Days = GetTableCompanionsPerDay(workplaceId, from, to),
                DayOfWeekAndHours = GetTableCompanionsPerDayOfWeekAndHour(workplaceId, from, to, includeHalfHours)
            };
        }

        /// <summary>
        /// Returns, for each weekday and hour slot, the average number of companions per date that
        /// had tickets in that slot. Negative-net tickets subtract their companions.
        /// </summary>
        public KpiPerDayOfWeekAndHourDTO[] GetTableCompanionsPerDayOfWeekAndHour(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours)
        {
            // The Value per date and slot is a signed sum of companions. The cast to decimal
            // before dividing keeps fractions: 5 companions over 2 dates gives 2.50 rather than 2.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
set datefirst 1;

with TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
),
TableCompanions as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		datepart(weekday, t.CreationDate) [DayOfWeek],
		datepart(hour, t.CreationDate) [Hour],
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end [HourPart],
		sum(case when t.TableCompanions is null then 0 else case when t.Net < 0 then -t.TableCompanions else t.TableCompanions end end) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0),
		datepart(weekday, t.CreationDate),
		datepart(hour, t.CreationDate),
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end
)
select
	x.[DayOfWeek] as [DayOfWeek],
	x.[Hour] as [Hour],
	x.[HourPart] as [HourPart],
	round(sum(x.Value)/cast(count(x.[Date]) as decimal), 2) as [Value]
from
	TableCompanions x 
group by
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
order by 
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("includeHalfHours", includeHalfHours)
                .SetParameter("workplaceId", workplaceId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayOfWeekAndHourDTO)))
                .List<KpiPerDayOfWeekAndHourDTO>()
                .ToArray();
        }

        /// <summary>
        /// Returns one companion count per date. Dates without tickets give 0, and the value is
        /// cast to decimal for KpiPerDayDTO.
        /// </summary>
        public KpiPerDayDTO[] GetTableCompanionsPerDay(int? workplaceId, DateTime from, DateTime to)
        {
            // Tickets without companions add 0 and negative-net tickets subtract theirs, so a day
            // with a 4-companion sale and a 1-companion refund totals 3.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Dates as (
	select dateadd(day, number, :from) as [Date]
	from [master].dbo.spt_values 
	where 
		[type] = N'P' 
		and dateadd(day, number, :from) <= :to
),
TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null) 
),
TableCompanions as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		sum(case when t.TableCompanions is null then 0 else case when t.Net < 0 then -t.TableCompanions else t.TableCompanions end end) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0)
)
select
	d.[Date] as [Day],
	round(coalesce(cast(t.Value as decimal), 0), 2)as [Value]
from
	Dates d 
	left join TableCompanions t on t.[Date] = d.[date]
order by
	d.[Date]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("workplaceId", workplaceId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayDTO)))
                .List<KpiPerDayDTO>()
                .ToArray();
        }

        /// <summary>
        /// Heat map of average ticket amount for the given workplaces.
        /// </summary>
        public HeatMapDTO GetAvgTicketAmountHeatMap(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours)
        {
            return new HeatMapDTO
            {
                Days = GetAvgTicketAmountPerDay(workplaces, from, to),
                DayOfWeekAndHours = GetAvgTicketAmountPerDayOfWeekAndHour(workplaces, from, to, includeHalfHours)
            };
        }

        /// <summary>
        /// Returns, for each weekday and hour slot, the average of the daily average ticket nets in
        /// that slot. This is not the average over all tickets in the slot.
        /// </summary>
        public KpiPerDayOfWeekAndHourDTO[] GetAvgTicketAmountPerDayOfWeekAndHour(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours)
        {
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // The slot value averages daily averages. For example, one Monday with a single ticket
            // of 20 and another with three tickets averaging 40 give (20 + 40) / 2 = 30, not the
            // per-ticket average (20 + 120) / 4 = 35. Negative tickets are included in avg(t.Net).
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
set datefirst 1;

with TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
),
AvgTicketAmount as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		datepart(weekday, t.CreationDate) [DayOfWeek],
		datepart(hour, t.CreationDate) [Hour],
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end [HourPart],
		avg(t.Net) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0),
		datepart(weekday, t.CreationDate),
		datepart(hour, t.CreationDate),
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end
)
select
	x.[DayOfWeek] as [DayOfWeek],
	x.[Hour] as [Hour],
	x.[HourPart] as [HourPart],
	round(sum(x.Value)/count(x.[Date]), 2) as [Value]
from
	AvgTicketAmount x 
group by
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
order by 
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("includeHalfHours", includeHalfHours)
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayOfWeekAndHourDTO)))
                .List<KpiPerDayOfWeekAndHourDTO>()
                .ToArray();
        }


        /// <summary>
        /// Returns the average ticket net per date. It has no coalesce, so dates without tickets
        /// come back with a null Value.
        /// </summary>
        public KpiPerDayDTO[] GetAvgTicketAmountPerDay(Workplace[] workplaces, DateTime from, DateTime to)
        {
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Dates as (
	select dateadd(day, number, :from) as [Date]
	from [master].dbo.spt_values 
	where 
		[type] = N'P' 
		and dateadd(day, number, :from) <= :to
),
TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
),
AvgTicketAmount as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		round(avg(t.Net), 2) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0)
)
select
	d.[Date] as [Day],
	t.Value as [Value]
from
	Dates d 
	left join AvgTicketAmount t on t.[Date] = d.[date]
order by
	d.[Date]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayDTO)))
                .List<KpiPerDayDTO>()
                .ToArray();
        }

        /// <summary>
        /// Heat map of ticket net sales for the given workplaces.
        /// </summary>
        public HeatMapDTO GetSalesHeatMap(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours)
        {
            return new HeatMapDTO
            {
                Days = GetSalesPerDay(workplaces, from, to),
                DayOfWeekAndHours = GetSalesPerDayOfWeekAndHour(workplaces, from, to, includeHalfHours)
            };
        }

        /// <summary>
        /// Returns, for each weekday and hour slot, the average net per date that had tickets in
        /// that slot. Dates with no tickets in the slot are left out of the divisor.
        /// </summary>
        public KpiPerDayOfWeekAndHourDTO[] GetSalesPerDayOfWeekAndHour(Workplace[] workplaces, DateTime from, DateTime to, bool includeHalfHours)
        {
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // Each date and slot row holds that slot's summed ticket net. Dividing by the count of
            // dates averages those sums, so nets of 300 and 500 on two Mondays at 13:00 give 400.
            // Amounts come from Ticket.Net of tickets linked through delivery notes or invoices,
            // not from invoice totals.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
set datefirst 1;

with TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
),
TicketSales as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		datepart(weekday, t.CreationDate) [DayOfWeek],
		datepart(hour, t.CreationDate) [Hour],
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end [HourPart],
		sum(t.Net) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0),
		datepart(weekday, t.CreationDate),
		datepart(hour, t.CreationDate),
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end
)
select
	x.[DayOfWeek] as [DayOfWeek],
	x.[Hour] as [Hour],
	x.[HourPart] as [HourPart],
	round(sum(x.Value)/count(x.[Date]), 2) as [Value]
from
	TicketSales x 
group by
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
order by 
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("includeHalfHours", includeHalfHours)
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayOfWeekAndHourDTO)))
                .List<KpiPerDayOfWeekAndHourDTO>()
                .ToArray();
        }

        /// <summary>
        /// Returns the ticket net per date. A date without tickets has a null Value rather than 0,
        /// since the join result is not coalesced.
        /// </summary>
        public KpiPerDayDTO[] GetSalesPerDay(Workplace[] workplaces, DateTime from, DateTime to)
        {
            var workplaceIds = workplaces.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Dates as (
	select dateadd(day, number, :from) as [Date]
	from [master].dbo.spt_values 
	where 
		[type] = N'P' 
		and dateadd(day, number, :from) <= :to
),
TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		pg.WorkplaceId in (:workplaceIds) 
),
TicketSales as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		sum(t.Net) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0)
)
select
	d.[Date] as [Day],
	t.Value as [Value]
from
	Dates d 
	left join TicketSales t on t.[Date] = d.[date]
order by
	d.[Date]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameterList("workplaceIds", workplaceIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayDTO)))
                .List<KpiPerDayDTO>()
                .ToArray();
        }

        /// <summary>
        /// Heat map of average ticket duration in hours for one optional workplace, where a null id
        /// means all workplaces.
        /// </summary>
        public HeatMapDTO GetAvgTicketDurationHeatMap(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours)
        {
            return new HeatMapDTO
            {
                Days = GetAvgTicketDurationPerDay(workplaceId, from, to),
                DayOfWeekAndHours = GetAvgTicketDurationPerDayOfWeekAndHour(workplaceId, from, to, includeHalfHours)
            };
        }

        /// <summary>
        /// Returns, for each weekday and hour slot, the average of the daily average durations in
        /// hours. Negative-net tickets are left out of each daily figure.
        /// </summary>
        public KpiPerDayOfWeekAndHourDTO[] GetAvgTicketDurationPerDayOfWeekAndHour(int? workplaceId, DateTime from, DateTime to, bool includeHalfHours)
        {
            // Within a date and slot, the duration is summed minutes / 60 over positive tickets
            // divided by their count. A slot holding only negative tickets divides by null and
            // becomes 0 through isnull, and it still counts as a date in the outer average.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
set datefirst 1;

with TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
),
AvgTicketDuration as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		datepart(weekday, t.CreationDate) [DayOfWeek],
		datepart(hour, t.CreationDate) [Hour],
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end [HourPart],
		isnull(sum(case when t.Net < 0 then 0.0 else datediff(minute, t.CreationDate, t.FrozenDate)/60.0 end) / nullif(sum(case when t.Net < 0 then 0.0 else 1.0 end), 0), 0) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0),
		datepart(weekday, t.CreationDate),
		datepart(hour, t.CreationDate),
		case when :includeHalfHours = 1 then (datepart(minute, t.CreationDate) / 30) else (datepart(minute, t.CreationDate) / 60) end
)
select
	x.[DayOfWeek] as [DayOfWeek],
	x.[Hour] as [Hour],
	x.[HourPart] as [HourPart],
	round(sum(x.Value)/count(x.[Date]), 2) as [Value]
from
	AvgTicketDuration x 
group by
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
order by 
	x.[DayOfWeek],
	x.[Hour],
	x.[HourPart]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("includeHalfHours", includeHalfHours)
                .SetParameter("workplaceId", workplaceId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayOfWeekAndHourDTO)))
                .List<KpiPerDayOfWeekAndHourDTO>()
                .ToArray();
        }

        /// <summary>
        /// Returns the average duration in hours per date, rounded to two places. Dates without
        /// tickets come back null, while dates whose tickets are all negative give 0.
        /// </summary>
        public KpiPerDayDTO[] GetAvgTicketDurationPerDay(int? workplaceId, DateTime from, DateTime to)
        {
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Dates as (
	select dateadd(day, number, :from) as [Date]
	from [master].dbo.spt_values 
	where 
		[type] = N'P' 
		and dateadd(day, number, :from) <= :to
),
TicketIds as (
	select 
		n.TicketId Id
	from
		DeliveryNote n 
		inner join Ticket t on t.Id = n.TicketId 
		inner join Pos pos on n.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
union
	select 
		ii.TicketId Id
	from
		Invoice i 
		inner join InvoiceItem ii on ii.InvoiceId = i.Id
		inner join Ticket t on t.Id = ii.TicketId 
		inner join Pos pos on i.PosId = pos.Id
		inner join PosGroup pg on pos.GroupId = pg.Id
	where 
		t.CreationDate between :from and :to and
		(pg.WorkplaceId = :workplaceId or :workplaceId is null)
),
AvgTicketDuration as (
	select
		dateadd(day, datediff(day, 0, t.CreationDate), 0) [Date],
		isnull(round(sum(case when t.Net < 0 then 0.0 else datediff(minute, t.CreationDate, t.FrozenDate)/60.0 end) / nullif(sum(case when t.Net < 0 then 0.0 else 1.0 end), 0), 2), 0) as [Value]
	from
		Ticket t inner join TicketIds dt on dt.Id = t.Id
	group by 
		dateadd(day, datediff(day, 0, t.CreationDate), 0)
)
select
	d.[Date] as [Day],
	t.Value as [Value]
from
	Dates d 
	left join AvgTicketDuration t on t.[Date] = d.[date]
order by
	d.[Date]
")
                .SetParameter("from", from.BegindOfDay())
                .SetParameter("to", to.EndOfDay())
                .SetParameter("workplaceId", workplaceId)
                .SetResultTransformer(Transformers.AliasToBean(typeof(KpiPerDayDTO)))
                .List<KpiPerDayDTO>()
                .ToArray();
        }

        /// <summary>
        /// Adds the per-warehouse values from GetWarehouseStockValue into single totals for today,
        /// the start of this month and the start of this year.
        /// </summary>
        public StockValueSummaryWidgetDTO GetStockValue(Warehouse[] warehouses)
        {
            var stockValue = GetWarehouseStockValue(warehouses);
            return new StockValueSummaryWidgetDTO
                   {
                       Today = stockValue.Sum(x => x.Today),
                       ThisMonth = stockValue.Sum(x => x.ThisMonth),
                       ThisYear = stockValue.Sum(x => x.ThisYear)
                   };
        }


        /// <summary>
        /// Returns one row per listed warehouse that is not deleted, with its stock valued now, at
        /// the first day of this month and at the first day of this year. All three use the current
        /// CostPriceByWarehouse price.
        /// </summary>
        public WarehouseStockValueWidgetDTO[] GetWarehouseStockValue(Warehouse[] warehouses)
        {
            // Read once and reused, so the three cut-off dates all derive from the same day.
            var today = SystemTime.Today();
            var warehouseIds = warehouses.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // Only movements up to today join. ThisYear sums movements dated before the year's
            // first day for products not deleted before that day, which is the stock held when the
            // year began; ThisMonth does the same for the month. Today counts only products that
            // are not deleted. Movements whose product fails the stock-control or origin test get
            // no product and no price, so their products are null and sum skips them. Warehouses
            // without movements still appear through the left join.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	w.Id WarehouseId,
	w.Name WarehouseName,
	sum(case when m.Date < :year_first_day and (p.DeletionDate is null or p.DeletionDate >= :year_first_day) then m.QuantityInSaleUnit * cpbw.CostPrice else 0 end) ThisYear,
	sum(case when m.Date < :month_first_day and (p.DeletionDate is null or p.DeletionDate >= :month_first_day) then m.QuantityInSaleUnit * cpbw.CostPrice else 0 end) ThisMonth,
	sum(case when p.DeletionDate is null then m.QuantityInSaleUnit * cpbw.CostPrice else 0 end) Today
from
	Warehouse w
	left join Movement m
		on m.WarehouseId = w.Id
		and m.Date <= :today
	left join Product p
		on m.ProductId = p.Id
		and p.StockControlMode = 1
		and p.Origin <> 2
	left outer join CostPriceByWarehouse cpbw on cpbw.ProductId = p.Id and cpbw.WarehouseId = m.WarehouseId

where
	w.Id in (:warehouseIds) and
	w.DeletionDate is null
group by
	w.Id,
	w.Name")
                .SetMinTimeout(150)
                .SetParameter("today", today)
                .SetParameter("month_first_day", today.StartOfMonth())
                .SetParameter("year_first_day", today.StartOfYear())
                .SetParameterList("warehouseIds", warehouseIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(WarehouseStockValueWidgetDTO)))
                .List<WarehouseStockValueWidgetDTO>()
                .ToArray();
        }

        /// <summary>
        /// Returns stock value per major group, including a '--' row. It covers stock-controlled
        /// products in the listed warehouses, with products valued at their warehouse cost price.
        /// </summary>
        public MajorGroupStockValueDTO[] GetMajorGroupStockValues(Warehouse[] warehouses)
        {

            var warehouseIds = warehouses.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // ProductStockValue groups by product and cost price. A product held in two warehouses
            // at different prices gives two rows, and the outer sum adds both. Families get their
            // group from the parent first, else their own, or 0; families whose group is deleted
            // are dropped, so their products count nowhere. A synthetic family 0 catches products
            // without a family through isnull(p.FamilyId, 0). Every non-deleted group and '--'
            // appear, with 0 when empty.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with ProductStockValue as (
	select distinct
		m.ProductId as ProductId,
		sum(coalesce(m.QuantityInSaleUnit,0)) as CurrentStock,
		sum(coalesce(m.QuantityInSaleUnit,0)) * coalesce(cpbw.CostPrice, 0) as CostPrice
	from	
		Movement m 
		inner join Product p on p.Id = m.ProductId
		left outer join CostPriceByWarehouse cpbw on cpbw.ProductId = p.Id and cpbw.WarehouseId = m.WarehouseId
	where
		m.WarehouseId in (:warehouseIds) and
		p.StockControlMode = 1 and p.Origin <> 2
	group by 
		m.ProductId,
		cpbw.CostPrice
),

FamilyWithMajorGroup as (
	select 
		fam.Id as FamilyId, 
		fam.Name as FamilyName,
		coalesce(mg.Id, 0) as MajorGroupId,
		coalesce(mg.Name, '--') as MajorGroup 
	from 
		Family fam
		left outer join Family parent on parent.Id = fam.ParentFamilyId
		left outer join MajorGroup mg on mg.Id = coalesce(parent.MajorGroupId, fam.MajorGroupId)
	where 
		mg.DeletionDate is null
union
	select 0 as FamilyId, '--' as FamilyName, 0 as MajorGroupId, '--' MajorGroup
),

MajorGroups as (
	select 0 as Id, '--' as Name
union
	select m.Id as Id, m.Name as Name from MajorGroup m where m.DeletionDate is null 
)

select
	mg.Name as MajorGroup,
	sum(coalesce(ps.CostPrice, 0)) as StockValue
from
	MajorGroups mg
	left outer join FamilyWithMajorGroup fmg on mg.Id = fmg.MajorGroupId
	left outer join Product p on fmg.FamilyId = isnull(p.FamilyId, 0)
	left outer join ProductStockValue ps on ps.ProductId = p.Id	
group by
	mg.Id,
	mg.Name")
                .SetMinTimeout(150)
                .SetParameterList("warehouseIds", warehouseIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(MajorGroupStockValueDTO)))
                .List<MajorGroupStockValueDTO>()
                .ToArray();
        }


        /// <summary>
        /// Returns up to ten purchase orders for the listed warehouses whose Status lies strictly
        /// between 0 and 3.
        /// </summary>
        public PendingPurchaseOrderDTO[] GetPendingPurchaseOrders(Warehouse[] warehouses)
        {
            var warehouseIds = warehouses.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select top 10
	o.Id Id,
	o.SupplierDocumentNumber SupplierDocumentNumber,
	o.SupplierFiscalName Supplier,
	o.OrderDate Date,
	o.DeliveryDate DeliveryDate,
	o.Gross TotalAmount,
	o.Serie Serie,
	o.Number Number
from
	PurchaseOrder o
where
	o.WarehouseId in (:warehouseIds) and
	o.Status < 3 and o.Status > 0")
                .SetMinTimeout(150)
                .SetParameterList("warehouseIds", warehouseIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(PendingPurchaseOrderDTO)))
                .List<PendingPurchaseOrderDTO>()
                .ToArray();
        }

        /// <summary>
        /// Uses a default of ten rows.
        /// </summary>
        public ProductStockDTO[] GetProductsUnderMinStock(Warehouse[] warehouses)
        {
            return GetProductsUnderMinStock(warehouses, 10);
        }

        /// <summary>
        /// Returns stock-controlled product options whose stock is below their positive MinStock,
        /// each with a suggested restock quantity. At most top rows are returned.
        /// </summary>
        public ProductStockDTO[] GetProductsUnderMinStock(Warehouse[] warehouses, int top)
        {
            var warehouseIds = warehouses.Select(x => x.Id).Concat(new[] { -1 }).ToArray();
            // Stock sums movements dated before the database server's getdate(), not SystemTime.
            // Null size and color become 0 so they match StorageOptions rows that have none.
            // PendingQuantity converts open ordered minus delivered quantities into base units
            // through UnitToBaseFactor. RestockQuantity is MaxStock minus current minus pending:
            // max 50, stock 8 and pending 12 give 30. Results are ordered by lowest stock, then by
            // largest restock. The {0} after select top is filled from top by the F call.
            return UnitOfWork.CurrentSession.CreateSQLQuery(@"
with Stock as (
	select 
		WarehouseId,
		ProductId,
		coalesce(SizeId, 0) SizeId,
		coalesce(ColorId, 0) ColorId,
		sum(QuantityInSaleUnit) CurrentStock
	from
		Movement 
	where 
		Date < getdate()
	group by
		WarehouseId, ProductId, SizeId, ColorId
),
Options as (
	select
		w.Id WarehouseId,
		w.Name WarehouseName,
		p.Id ProductId,
		p.Name ProductName,
		coalesce(s.Id, 0) SizeId,
		coalesce(s.Name, '') SizeName,
		coalesce(c.Id, 0) ColorId,
		coalesce(c.Name, '') ColorName,
		so.MinStock,
		so.MaxStock,
		so.Location
	from 
		Product p
		inner join StorageOptions so
			on p.Id = so.ProductId
		inner join Warehouse w 
			on so.WarehouseId = w.Id and w.DeletionDate is null 
		left join Color c 
			on c.Id = so.ColorId
		left join Size s 
			on s.Id = so.SizeId
	where 
		p.StockControlMode = 1 and p.DeletionDate is null
)
select top {0}
	o.ProductId Id,
	o.ProductName Name,
	o.SizeName Size,
	o.ColorName Color,
	o.WarehouseId,
	o.WarehouseName,
	o.MinStock,
	o.MaxStock,
	o.Location,
	coalesce(s.CurrentStock, 0) CurrentStock,
	(o.MaxStock - (coalesce(s.CurrentStock, 0) + coalesce(pnd.PendingQuantity, 0))) RestockQuantity
from 
	Options o
	left join Stock s
		on s.WarehouseId = o.WarehouseId
		and s.ProductId = o.ProductId
        and s.ColorId = o.ColorId
		and s.SizeId = o.SizeId
	left join (select 
				pul.productId ProductId,
                coalesce(pul.SizeId, 0) SizeId,
				coalesce(pul.ColorId, 0) ColorId,
				sum((pul.OrderedQuantity - pul.DeliveredQuantity) * uom.UnitToBaseFactor) PendingQuantity,
				pu.WarehouseId WarehouseId
			from 
				PurchaseOrder pu
				inner join PurchaseOrderLine pul on pul.purchaseOrderId = pu.Id
				inner join UnitOfMeasurement uom on pul.PurchaseUnitId = uom.Id
			where
				pu.Status <> 0
			group by
				pul.productId,
				pu.WarehouseId,
                pul.SizeId, 
				pul.ColorId
	) pnd on pnd.ProductId = o.ProductId and pnd.SizeId = o.SizeId and pnd.ColorId = o.ColorId and pnd.WarehouseId = o.WarehouseId
where
	o.MinStock > 0 	
	and coalesce(s.CurrentStock, 0) < o.MinStock
	and o.WarehouseId in (:warehouseIds)
order by
	s.CurrentStock asc,
	(o.MaxStock - (coalesce(s.CurrentStock, 0) + coalesce(pnd.PendingQuantity, 0))) desc".F(top))
                .SetMinTimeout(150)
                .SetParameterList("warehouseIds", warehouseIds)
                .SetResultTransformer(Transformers.AliasToBean(typeof(ProductStockDTO)))
                .List<ProductStockDTO>()
                .ToArray();
        }
    }
}
