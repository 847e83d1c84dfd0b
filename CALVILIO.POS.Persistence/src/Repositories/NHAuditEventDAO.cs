/*
 * Reads and writes audit events through the current unit-of-work session. It filters them by
 * monitor options, by action text and by ticket, and feeds an upload process. The upload path
 * keeps a watermark in a LastRegisteredAuditEvent table: each call returns events above the stored
 * id and then moves the stored id forward. Ticket lookups follow parent tickets recursively, so
 * one call gathers a ticket's whole ancestry of events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHAuditEventDAO : IAuditEventDAO
	{
		public IList<AuditEventDTO> FindByMonitorOptions(AuditMonitorOptionsDTO options)
		{
			// coalesce turns a missing PosId or UserId into -1, so events without a point of sale
			// or user match only when the caller puts -1 in the matching list.
			return UnitOfWork.CurrentSession.CreateQuery(@"
				from AuditEventDTO 
				where 
					Time between :from and :to 
					and coalesce(PosId, -1) in (:posIds)
					and coalesce(UserId, -1) in (:userIds)
					and type in (:types)
				order by Time desc")
				.SetParameter("from", options.From.Date)
				.SetParameter("to", options.To.Date.AddDays(1).AddSeconds(-1))
				.SetParameterList("posIds", options.PointOfSaleIds)
				.SetParameterList("userIds", options.UserIds)
				.SetParameterList("types", options.Types)
				.List<AuditEventDTO>();
		}

		public IList<AuditEventDTO> GetEventsToUpload()
		{
			// The stored watermark is read as an int, and coalesce makes a null Id count as 0, so
			// then every event is returned.
			var lastRegisteredAuditEventId = UnitOfWork.CurrentSession.CreateSQLQuery("select coalesce(Id, 0) from LastRegisteredAuditEvent")
				.UniqueResult<int>();

			var result = UnitOfWork.CurrentSession.CreateQuery(@"
				from AuditEventDTO 
				where 
					Id > :lastRegisteredAuditEventId
				order by Id")
				.SetParameter("lastRegisteredAuditEventId", lastRegisteredAuditEventId)
				.List<AuditEventDTO>();

			// Because results are ordered by Id, the last one holds the highest id; the watermark
			// moves only when something was returned. The update runs in the caller's session, so
			// it lasts only if that work is committed.
			if (result.Any())
				UnitOfWork.CurrentSession.CreateSQLQuery("update LastRegisteredAuditEvent set Id = {0}".F(result.Last().Id))
					.ExecuteUpdate();

			return result;
		}

		public IList<AuditEventDTO> FindForTickets(Guid[] ticketGlobalIds)
		{
			var result = UnitOfWork.CurrentSession.QueryOver<AuditEventDTO>()
				.WhereRestrictionOn(x => x.TicketGlobalId).IsIn(ticketGlobalIds)
				.List();

			// Events that name a parent ticket cause a recursive call for those parents, which
			// ends once a level has no parents.
			if (result.Any(x => x.ParentTicketGlobalId.HasValue))
			{
				var allEvents = FindForTickets(result.Where(x => x.ParentTicketGlobalId.HasValue).Select(x => x.ParentTicketGlobalId.Value).ToArray());
				// The combined events, with duplicates removed, are sorted by Id into one
				// chronological-by-id array.
				return result.Concat(allEvents).Distinct().OrderBy(x => x.Id).ToArray();
			}

			return result;
		}

		public AuditEventDTO[] FindByActionText(string actionText, DateTime fromTime, DateTime toTime)
		{
			return UnitOfWork.CurrentSession.CreateQuery("from AuditEventDTO where Action like :actionText and Time between :from and :to")
				.SetParameter("actionText", "%" + actionText + "%")
				.SetParameter("from", fromTime)
				.SetParameter("to", toTime)
				.List<AuditEventDTO>().ToArray();
		}

		/// <summary>
		/// Returns the ticket's most recent event by Time, or null when it has none.
		/// </summary>
		public AuditEventDTO FindLastForTicket(Guid ticketGlobalId)
		{
			return UnitOfWork.CurrentSession.CreateQuery(@"
				from AuditEventDTO 
				where 
					TicketGlobalId = :ticketGlobalId
				order by Time desc")
				.SetParameter("ticketGlobalId", ticketGlobalId)
				.SetMaxResults(1)
				.List<AuditEventDTO>().SingleOrDefault();
		}

		public void Register(AuditEventDTO item)
		{
			UnitOfWork.CurrentSession.Save(item);
		}
	}
}
