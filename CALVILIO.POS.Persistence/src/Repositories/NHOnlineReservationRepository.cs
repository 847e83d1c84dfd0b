/*
 * Persists online reservations and finds those whose creation or close still has to be notified,
 * at most 20 at a time. Queries mix LINQ with raw SQL through UnitOfWork.CurrentSession.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.OnlineReservations;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Dialect;
using System.Linq;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHOnlineReservationRepository : IOnlineReservationRepository
{
    public void Add(OnlineReservation reservation)
    {
        UnitOfWork.CurrentSession.Save(reservation);
        // Flushing right after Save writes the row straight away instead of waiting for the unit
        // of work to end.
        UnitOfWork.CurrentSession.Flush();
    }

    /// <summary>
    /// Throws if more than one reservation points at the ticket; no match becomes an empty Maybe.
    /// </summary>
    public Maybe<OnlineReservation> FindByTicketId(int ticketId) =>
        UnitOfWork.CurrentSession.Query<OnlineReservation>()
        .SingleOrDefault(r => r.Ticket.Id == ticketId)
        .ToMaybe();

    public IEnumerable<OnlineReservation> GetPendingToNotifyCreation() =>
        UnitOfWork.CurrentSession.Query<OnlineReservation>()
        .Where(r => !r.CreationNotified)
        .Take(20)
        .ToList();

    public string[] GetAlreadyAttendedOf(string[] codes)
    {
        // An empty IN list would be invalid SQL, so empty input returns early. Otherwise it
        // returns the given codes that already exist as reservations.
        if (!codes.Any())
        {
            return new string[0];
        }

        const string Query = "select Code from OnlineReservation where Code in (:codes)";

        var result = UnitOfWork.CurrentSession
                        .CreateSQLQuery(Query)
                        .SetParameterList("codes", codes)
                        .List<string>();

        return result.ToArray();
    }

    public IEnumerable<OnlineReservation> GetPendingToNotifyClose()
    {
        // A reservation awaits close notification when its ticket has an invoice item or a
        // delivery note. UNION ALL keeps repeats, for example one per invoice item, so the 20 ids
        // taken may name fewer than 20 reservations.
        const string Query =
            @"
select top(20) x.Id  from 
( 
	select
		r.Id Id
	from
		Ticket t
		inner join InvoiceItem ii
			on ii.TicketId = t.Id
		inner join OnlineReservation r
			on r.TicketId = t.Id and r.CloseNotified = 0

	union all

	select
		r.Id Id
	from
		Ticket t
		inner join DeliveryNote dn
			on dn.TicketId = t.Id
		inner join OnlineReservation r
			on r.TicketId = t.Id and r.CloseNotified = 0
) x
	";

        var reservationIds = UnitOfWork
            .CurrentSession
            .CreateSQLQuery(Query)
            .List<int>();

        return UnitOfWork.CurrentSession
                   .Query<OnlineReservation>()
                   .Where(r => reservationIds.Contains(r.Id))
                   .ToList();
    }

    public void Delete(OnlineReservation reservation)
    {
        // The ticket is cleaned up first: the reservation's payment, if any, is removed, and every
        // ticket offer whose code equals the applied offer code is dropped.
        reservation.GetAssociatedPayment()
                    .Apply(reservation.Ticket.RemovePayment);

        reservation.Ticket.SetOffers(
            reservation.Ticket
                       .Offers
                       .Where(o => o.Code != reservation.AppliedOfferCode)
                       .ToArray());

        UnitOfWork.CurrentSession.Delete(reservation);
    }
}
