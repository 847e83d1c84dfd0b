/*
 * Produces report rows for POS close-outs whose close date lies in a range and whose POS belongs
 * to the given groups. Non-deleted payment methods are read first, and their names become pivot
 * columns in a raw SQL query. The same list goes to a nested result transformer, which looks up
 * exactly those column names in each row. Each row becomes a PosCloseOutDTO with cash totals, an
 * incident flag, sales, cash transactions and one payment total per method.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHPosCloseOutDAO : IPosCloseOutDAO
    {
        /// <summary>
        /// Reads through UnitOfWork.CurrentSession, so a unit of work must be open. The range is
        /// widened to whole days: fromCloseDate is cut to midnight, and toCloseDate becomes
        /// 23:59:59 of its own day, so passing the same day twice covers that entire day.
        /// </summary>
        public PosCloseOutDTO[] GetBetweenCloseDates(DateTime fromCloseDate, DateTime toCloseDate, int[] posGroupIds)
        {
            // With no group ids the final IN filter has nothing to match, so the database is not
            // queried at all.
            if (!posGroupIds.Any())
                return new PosCloseOutDTO[0];

            //Traigo los metodos.
            var methods = UnitOfWork.CurrentSession.QueryOver<PaymentMethod>().Where(x => x.DeletionDate == null).List();

            //Genero el pivot columns por metodo.
            string pivotColumns = String.Join(", ", methods.Select(x => "[{0}]".F(x.Name?.Replace("]", "]]"))).ToArray());

            // Each method name is bracketed with any ] doubled, so Card becomes [Card] and A]B
            // becomes [A]]B]; the joined list fills both {0} places. Payments net of change are
            // summed per close-out and method within the close-out's open–close window on the same
            // POS, then pivoted into one column per method. Left joins keep close-outs that have
            // no payments, sales or cash transactions, and isnull turns the missing sales and
            // transaction sums into 0.
            var sql = @"
with PaymentsByCloseOut as (
	select PosCloseOutId, {0}
	from (
		-- Pagos agrupados por forma de pago
		select 
			pco.Id as PosCloseOutId, 
			p.Name as MethodName, 
			sum(dp.PaidAmount - dp.ChangeAmount) as Amount
		from 
			PosCloseOut pco
			inner join DocumentPayment dp 
				on pco.PosId = dp.PosId
				and dp.Date between pco.OpenDate and pco.CloseDate
			inner join PaymentMethod p
				on dp.MethodId = p.Id
		where 
			pco.CloseDate between :from and :to
		group by 
			pco.Id, p.Name
	) x pivot (sum(x.Amount) for x.MethodName in ({0})) p
),
TransactionsByCloseOut as (
	select 
		pco.Id as PosCloseOutId,
		sum(ct.Amount) as Transactions
	from 
		PosCloseOut pco
		inner join CashTransaction ct
			on pco.PosId = ct.PosId
			and ct.Date between pco.OpenDate and pco.CloseDate
	where 
		pco.CloseDate between :from and :to
	group by 
		pco.Id
),
SalesByCloseOut as (
	select 
		pco.Id as PosCloseOutId,
		sum(i.Net) as Sales
	from
		Invoice i inner join PosCloseOut pco 
			on i.PosId = pco.PosId
			and i.CreationDate between pco.OpenDate and pco.CloseDate
	where 
		pco.CloseDate between :from and :to
	group by pco.Id
)
select
	pco.Id as Id,
	pos.Name as Pos,
	pco.BusinessDay as BusinessDay,
	pco.CashInitialAmount as CashInitialAmount,
	pco.CashExpectedEndAmount as CashExpectedEndAmount,
	pco.CashActualEndAmount as CashActualEndAmount,
	pco.CashActualEndAmount - pco.CashExpectedEndAmount as CashDiscrepancyAmount,
	pco.Incident as Incident,
	case when pco.Incident = '' or pco.Incident is null then 0 else 1 end as HasIncident,
	pco.OpenDate as OpenDate,
	opUser.Name as OpenerUser,
	pco.CloseDate as CloseDate,
	pco.VerificationCode as VerificationCode,
	clUser.Name as CloserUser,
	isnull(ctbco.Transactions, 0) as CashTransactions,
	isnull(sbco.Sales, 0) as Sales,
	pbco.*
from 
	PosCloseOut pco
	inner join Pos pos on pco.PosId = pos.Id
	inner join [User] opUser on opUser.Id = pco.OpenerUserId
	inner join [User] clUser on clUser.Id = pco.CloserUserId
	left outer join PaymentsByCloseOut pbco 
		on pco.Id = pbco.PosCloseOutId
	left outer join SalesByCloseOut sbco
		on pco.Id = sbco.PosCloseOutId
	left outer join TransactionsByCloseOut ctbco
		on pco.Id = ctbco.PosCloseOutId
where 
	pco.CloseDate between :from and :to and pos.GroupId in (:posGroupIds)
order by
	pco.Id
OPTION(RECOMPILE)
".FormatWith(pivotColumns);

            //Ejecuto el query con el transformer.
            return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
                .SetParameter("from", fromCloseDate.Date)
                .SetParameter("to", toCloseDate.Date.AddDays(1).AddSeconds(-1))
                .SetParameterList("posGroupIds", posGroupIds)
                .SetResultTransformer(new PosCloseOutTransformer(methods))
                .List<PosCloseOutDTO>().ToArray();
        }

        /// <summary>
        /// Transformer que convierte el tuple de resultado en el DTO final.
        /// </summary>
        private class PosCloseOutTransformer : IResultTransformer
        {
            //Formas de pago que estamos usando para transformar.
            private readonly IList<PaymentMethod> methods;

            /// <summary>
            /// The list must be the one used to build the pivot columns, because every method name
            /// is read back as a column alias.
            /// </summary>
            public PosCloseOutTransformer(IList<PaymentMethod> methods)
            {
                this.methods = methods;
            }

            /// <summary>
            /// Row values are keyed by alias, and a repeated alias throws; this happens if a method
            /// is named like a fixed column such as Sales. A method with no payments in a close-out
            /// gives a null pivot value, which ?? 0 turns into a zero amount. HasIncident arrives
            /// as 0 or 1, which Convert.ToBoolean maps to false or true.
            /// </summary>
            public object TransformTuple(object[] tuple, string[] aliases)
            {
                //Transformo el resultado en un diccionario.
                var dict = new Dictionary<string, object>();
                for (int i = 0; i < tuple.Length; i++)
                {
                    if (dict.ContainsKey(aliases[i]))
                        throw new Exception("Repetido {0}".F(aliases[i]));
                    dict.Add(aliases[i], tuple[i]);
                }

                //Creo el resultado.
                return new PosCloseOutDTO
                {
                    Id = Convert.ToInt32(dict["Id"]),
                    Pos = Convert.ToString(dict["Pos"]),
                    BusinessDay = Convert.ToDateTime(dict["BusinessDay"]),
                    OpenerUser = Convert.ToString(dict["OpenerUser"]),
                    OpenDate = Convert.ToDateTime(dict["OpenDate"]),
                    CloserUser = Convert.ToString(dict["CloserUser"]),
                    CloseDate = Convert.ToDateTime(dict["CloseDate"]),
                    CashInitialAmount = Convert.ToDecimal(dict["CashInitialAmount"]),
                    CashExpectedEndAmount = Convert.ToDecimal(dict["CashExpectedEndAmount"]),
                    CashActualEndAmount = Convert.ToDecimal(dict["CashActualEndAmount"]),
                    CashDiscrepancyAmount = Convert.ToDecimal(dict["CashDiscrepancyAmount"]),
                    Incident = Convert.ToString(dict["Incident"]),
                    HasIncident = Convert.ToBoolean(dict["HasIncident"]),
                    TotalSales = Convert.ToDecimal(dict["Sales"]),
                    TotalCashTransactions = Convert.ToDecimal(dict["CashTransactions"]),
                    VerificationCode = Convert.ToString(dict["VerificationCode"]),
                    Payments = methods.Select(x => new PaymentTotalDTO { MethodName = x.Name, Amount = Convert.ToDecimal(dict[x.Name] ?? 0) }).ToArray()
                };
            }

            /// <summary>
            /// Rows were already converted one by one in TransformTuple, so the list is returned as
            /// is.
            /// </summary>
            public IList TransformList(IList collection)
            {
                return collection;
            }
        }
    }
}
