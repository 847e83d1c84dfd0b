/*
 * Stores offers through a logical-deletion repository and adds the SQL and QueryOver queries that
 * offer handling needs. These queries count how often a customer has used an offer in the current
 * business day, detach an offer from every customer, find offers whose schedule overlaps a date
 * window for a POS, and find a manual offer by code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHOfferRepository : IOfferRepository
{
    private readonly NHLogicalDeletionRepository<Offer> inner = new();

    public Offer FindById(int id) => this.inner.FindById(id);

    public IEnumerable<Offer> FindAll() => this.inner.FindAll();

    public void Save(Offer offer) => this.inner.Save(offer);

    public void Delete(Offer offer) => this.inner.Delete(offer);

    public int GetTodayApplications(Offer offer, Customer customer)
    {
        // Sums the count column of uncancelled applications of this offer on the customer's
        // tickets. A ticket counts when it is still unfrozen, or when it belongs to the business
        // day of the close-out that has no CloseDate yet.
        const string sql =
            @"
select sum(count)
from AppliedTicketOffer o inner join Ticket t on o.TicketId = t.Id
where 
	(t.FrozenDate is null or t.BusinessDay = (select BusinessDay from SystemCloseOut where CloseDate is null))
	and o.IsCancelled = 0
	and o.OfferId = :offerId
	and t.CustomerId = :customerId";
        return UnitOfWork.CurrentSession
                        .CreateSQLQuery(sql)
                        .SetParameter("offerId", offer.Id)
                        .SetParameter("customerId", customer.Id)
                        .UniqueResult<int>();
    }

    public void RemoveFromCustomers(Offer offer)
    {
        const string sql =
            @"delete from CustomerOffer where OfferId = :offerId";

        UnitOfWork.CurrentSession
            .CreateSQLQuery(sql)
            .SetParameter("offerId", offer.Id)
            .ExecuteUpdate();
    }

    /// <summary>
    /// Keeps offers whose schedule overlaps the window: a schedule from day 1 to 10 and a window
    /// from 10 to 12 match, since 1 &lt;= 12 and 10 &gt;= 10. Fetching ValidPosGroups in the same
    /// query repeats offers once per group, so the distinct transformer collapses them. The
    /// POS-group check then runs in memory and needs pos.Group to be set.
    /// </summary>
    public IEnumerable<Offer> FindApplicableBetween(PosBase pos, DateTime fromDate, DateTime toDate, OfferApplicationMode mode) =>
        UnitOfWork
        .CurrentSession
        .QueryOver<Offer>()
        .Where(x => (int)x.ApplicationMode == (int)mode &&
                    x.Schedule.FromDate <= toDate &&
                    x.Schedule.ToDate >= fromDate &&
                    x.DeletionDate == null)
        .Fetch(SelectMode.Fetch, x => x.ValidPosGroups)
        .TransformUsing(new DistinctRootEntityResultTransformer())
        .List()
        .Where(o => o.IsValidForPosGroup(pos.Group.Id));

    /// <summary>
    /// Ordering by Id descending makes the most recently created matching offer win when several
    /// share a code; null when none match.
    /// </summary>
    public Offer FindManualOfferByCode(string code) =>
        UnitOfWork
        .CurrentSession
        .QueryOver<Offer>()
        .Where(x =>
                x.Code == code &&
                x.DeletionDate == null &&
                (int)x.ApplicationMode ==
                (int)OfferApplicationMode.SelectedCustomerOrTickets
              )
        .OrderBy(x => x.Id).Desc
        .TransformUsing(new DistinctRootEntityResultTransformer())
        .List()
        .FirstOrDefault();
}
