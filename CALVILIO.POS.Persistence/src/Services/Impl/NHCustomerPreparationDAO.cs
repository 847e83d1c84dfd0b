/*
 * Reads kitchen-display preparation data for customer tickets through raw SQL on the current
 * unit-of-work session. One query returns tickets that still have kitchen lines to finish, and the
 * other returns tickets whose kitchen work is done. Both filter the same way: cancelled tickets,
 * delivery statuses 2, 5 and 6, and sales orders of type 3 (through the join condition) are left
 * out. Both queries map their rows through the shared CustomerPreparationTransformer, so their
 * column aliases must stay in step with it.
 */
using CALVILIO.POS.Bus.KDS.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Msg = CALVILIO.POS.Common.Localization.Res.Msg;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHCustomerPreparationDAO : ICustomerPreparationDAO
    {
		/// <summary>
		/// A ticket counts as pending when at least one of its non-cancelled lines has status 1 or
		/// 2, has both a preparation type and order, and is valid for the kitchen display. Date is
		/// selected as a literal null here, so pending entries never carry a timestamp.
		/// </summary>
		public IEnumerable<CustomerPreparationDTO> GetPendingCustomerPreparations()
		{
			// The LEFT JOIN keeps tickets without a sales order. The coalesce to -1 lets those
			// tickets pass the delivery-status filter instead of being dropped by the NOT IN
			// against a null.
			var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
SELECT
	t.Id as TicketId,
	t.PreparationNumber as PreparationNumber, 
	t.SaleCenterId as SaleCenterId,
	t.SaleCenterName as SaleCenterName,
	t.SaleLocationName as SaleLocationName,
	t.FriendlyName as FriendlyName,
	so.Type as OrderType,
	so.Serie as OrderSerie,
	so.Number as OrderNumber,
	null as Date
FROM
	Ticket t
	LEFT JOIN SalesOrder so on so.TicketId = t.Id and so.Type <> 3 -- Ignoramos los pedidos en mesa porque a efectos prácticos es como si no fuesen pedidos
	LEFT JOIN Cancellation c on c.TicketId = t.Id
WHERE coalesce(so.DeliveryStatus, -1) not in (2, 5, 6) and
	t.Id in (
		select tl.TicketId 
		from TicketLine tl 
		where 
			tl.Status in (1,2) 
			and tl.IsCancelled = 0
			-- Ignoro las líneas que no tienen preparación porque no van a completarse nunca
			AND PreparationTypeId IS NOT NULL and PreparationOrderId IS NOT NULL
			-- Ignoro las líneas que no están asociadas a monitores de cocina porque no van a completarse nunca
			AND IsValidForKds = 1
	) and c.TicketId is null  -- ignoro líneas canceladas
").SetResultTransformer(new CustomerPreparationTransformer());

			// The result is copied to an array so callers get a materialized list.
			return query.List<CustomerPreparationDTO>().ToArray();
		}

		/// <summary>
		/// A ticket is ready when one of its lines has the requested status and no other active
		/// kitchen line on it is still pending or in progress (status 1 or 2).
		/// </summary>
		public IEnumerable<CustomerPreparationDTO> GetReadyCustomerPreparations(bool includeServedOrders)
		{
			// Only tickets created since the earliest OpenDate among closeouts that share the
			// business day of the open closeout (CloseDate null) are considered. Rows are grouped
			// per ticket and order, so Date is the latest CookingFinishedAt, or ServedAt when that
			// is null, across the qualifying lines. The results are sorted newest first. The NOT
			// EXISTS skips the line being tested (Id <> tl.Id), so a ticket qualifies through any
			// finished line as long as no other active kitchen line is still open.
			var query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
SELECT DISTINCT
	t.Id as TicketId,
	t.PreparationNumber as PreparationNumber, 
	t.SaleCenterId as SaleCenterId,
	t.SaleCenterName as SaleCenterName,
	t.SaleLocationName as SaleLocationName,
	t.FriendlyName as FriendlyName,
	so.Type as OrderType,
	so.Serie as OrderSerie,
	so.Number as OrderNumber,
	MAX(coalesce(tl.CookingFinishedAt, tl.ServedAt)) as Date
FROM
	Ticket t
	inner join TicketLine tl on t.Id = tl.TicketId
	LEFT JOIN SalesOrder so on so.TicketId = t.Id and so.Type <> 3 -- Ignoramos los pedidos en mesa porque a efectos prácticos es como si no fuesen pedidos
	LEFT JOIN Cancellation c on c.TicketId = t.Id
WHERE 
	t.CreationDate >= (
		-- Mínima fecha de apertura
		select min(OpenDate) 
		from SystemCloseOut sco 
		-- De los SystemCloseOut con la fecha de negocio del actual
		where sco.BusinessDay = (select BusinessDay from SystemCloseOut where CloseDate is null)
	) AND
	coalesce(so.DeliveryStatus, -1) not in (2, 5, 6) AND
	tl.Status in (:preparationStatuses) AND
	NOT EXISTS (
        SELECT 1
        FROM TicketLine
        WHERE TicketId = t.Id
        AND Status IN (1, 2)	
		AND Id <> tl.Id
		AND IsCancelled = 0
		-- Ignoro las líneas que no tienen preparación porque no van a completarse nunca
		AND PreparationTypeId IS NOT NULL and PreparationOrderId IS NOT NULL
		-- Ignoro las líneas que no están asociadas a monitores de cocina porque no van a completarse nunca
		AND IsValidForKds = 1
    ) AND c.TicketId is null -- ignoro líneas canceladas

group by
	t.Id,
	t.PreparationNumber, 
	t.SaleCenterId,
	t.SaleCenterName,
	t.SaleLocationName,
	t.FriendlyName,
	so.Type,
	so.Serie,
	so.Number 
order by MAX(coalesce(tl.CookingFinishedAt, tl.ServedAt)) desc")
				.SetParameterList("preparationStatuses", includeServedOrders ? new[] { TicketLineStatus.ReadyToServe, TicketLineStatus.Served } : TicketLineStatus.ReadyToServe.AsArray())
				.SetResultTransformer(new CustomerPreparationTransformer());
			// Materialized to an array, like the pending query, so callers receive a fixed list.
			return query.List<CustomerPreparationDTO>().ToArray();
		}

		/// <summary>
		/// Shared by both queries. It reads columns by alias, so both SELECT lists must keep the
		/// same alias names even if their order changes.
		/// </summary>
		private class CustomerPreparationTransformer : IResultTransformer
        {
            /// <summary>
            /// Location is "SaleCenterName SaleLocationName", with "/FriendlyName" appended when
            /// present, e.g. "Bar Table 4/Window". Order fields stay null when the ticket has no
            /// matching sales order because of the LEFT JOIN.
            /// </summary>
            public object TransformTuple(object[] tuple, string[] aliases)
            {
                // Building the map by alias makes column order irrelevant. A duplicate alias
                // throws on Add.
                var columnValuesByName = new Dictionary<string, object>();

                for (var i = 0; i < tuple.Length; i++)
                    columnValuesByName.Add(aliases[i], tuple[i]);

                var friendlyName = Convert.ToString(columnValuesByName["FriendlyName"]);
                // Convert.ToString turns a missing name into an empty string, so a null center or
                // location name leaves a stray space instead of failing.
                var locationWithoutFriendlyName = $"{Convert.ToString(columnValuesByName["SaleCenterName"])} {Convert.ToString(columnValuesByName["SaleLocationName"])}";
                var location = string.IsNullOrEmpty(friendlyName) ? locationWithoutFriendlyName : $"{locationWithoutFriendlyName}/{friendlyName}";

                var dto = new CustomerPreparationDTO
                {
                    TicketId = Convert.ToInt32(columnValuesByName["TicketId"]),
                    SaleCenterId = Convert.ToInt32(columnValuesByName["SaleCenterId"]),
                    Location = location,
                    OrderType = columnValuesByName["OrderType"] != null ? (SalesOrderType?)Convert.ToInt32(columnValuesByName["OrderType"]) : null,
					OrderSerie = columnValuesByName["OrderSerie"] != null ? Convert.ToString(columnValuesByName["OrderSerie"]) : null,
					OrderNumber = columnValuesByName["OrderNumber"] != null ? (int?)Convert.ToInt32(columnValuesByName["OrderNumber"]) : null,
					PreparationNumber = columnValuesByName["PreparationNumber"] != null ? (int?)Convert.ToInt32(columnValuesByName["PreparationNumber"]) : null,
					Date = columnValuesByName["Date"] != null ? (DateTime?)Convert.ToDateTime(columnValuesByName["Date"]) : null,
				};

                return dto;
            }

            /// <summary>
            /// Already implemented by NHibernate
            /// </summary>
            /// <param name="collection">A NHibernate List of CustomerPreparationDTO</param>
            /// <returns>the same List</returns>
            public IList TransformList(IList collection)
            {
                return collection;
            }
        }
    }
}
