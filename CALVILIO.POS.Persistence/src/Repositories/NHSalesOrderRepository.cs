/*
 * Reads and writes sales orders on the current unit-of-work session, using HQL, criteria,
 * QueryOver and LINQ for the lookups by ticket, business day, id list, due delivery time, customer
 * document and serie with number.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHSalesOrderRepository : ISalesOrderRepository {
    public void Add(SalesOrder salesOrder) {
        UnitOfWork.CurrentSession.Save(salesOrder);
    }

    public SalesOrder GetById(int id) {
        return UnitOfWork.CurrentSession.Get<SalesOrder>(id);
    }

    /// <summary>
    /// UniqueResult returns null when no order has the ticket and throws when more than one does.
    /// </summary>
    public SalesOrder GetByTicketId(int id) {
        return UnitOfWork.CurrentSession
                         .CreateQuery(@"
				select r
				from SalesOrder r 
				where r.Ticket.Id = :id")
                         .SetParameter("id", id)
                         .UniqueResult<SalesOrder>();
    }

    public void Delete(SalesOrder salesOrder) {
        UnitOfWork.CurrentSession.Delete(salesOrder);
    }

    /// <summary>
    /// Matches BusinessDay exactly, so the caller's value must carry the same time part as stored.
    /// Unless includeProcessed is true, only orders with no ProcessedDate are kept; a null
    /// workplaceIds applies no workplace filter.
    /// </summary>
    public SalesOrder[] FindByBusinessDay(DateTime businessDay, int[] workplaceIds = null, bool includeProcessed = false) {
        var c = DetachedCriteria.For<SalesOrder>()
                                .Add(Restrictions.Eq("BusinessDay", businessDay))
                                .SetResultTransformer(Transformers.DistinctRootEntity);

        if (!includeProcessed) {
            c.Add(Restrictions.IsNull("ProcessedDate"));
        }

        if (workplaceIds is not null) {
            // Joins through Pos, its Group and that group's Workplace so only orders whose
            // workplace id is in the list remain.
            c.CreateCriteria("Pos")
             .CreateCriteria("Group")
             .CreateCriteria("Workplace")
             .Add(Restrictions.In("Id", workplaceIds));
        }

        return c
               .GetExecutableCriteria(UnitOfWork.CurrentSession)
               .SetMinTimeout(300)
               .List<SalesOrder>()
               .ToArray();
    }

    /// <summary>
    /// Queries each chunk produced by Partition(500) separately and concatenates the results;
    /// SelectMany defers the queries until the sequence is enumerated, so that must happen while
    /// the session is still usable.
    /// </summary>
    public IEnumerable<SalesOrder> FindByIds(int[] salesOrderIds) {
        return salesOrderIds.Partition(500)
                            .SelectMany(ids => UnitOfWork.CurrentSession.QueryOver<SalesOrder>()
                                                         .WhereRestrictionOn(x => x.Id)
                                                         .IsIn(ids)
                                                         .TransformUsing(Transformers.DistinctRootEntity)
                                                         .List());
    }

    /// <summary>
    /// Due date is now, truncated to seconds, plus the preparation time: at 12:00:00 with 30
    /// minutes it returns the scheduled order with the earliest DeliveryDate up to 12:30:00, or
    /// null if none.
    /// </summary>
    public SalesOrder FindNextScheduled(TimeSpan preparationTime) {
        var dueDate = SystemTime.NowTruncToSeconds().Add(preparationTime);
        return UnitOfWork.CurrentSession
                         .Query<SalesOrder>()
                         .Where(x => x.DeliveryDate <= dueDate && x.ScheduledPreparation)
                         .OrderBy(x => x.DeliveryDate)
                         .FirstOrDefault();
    }

    /// <summary>
    /// Empty document numbers never match, so passing an empty string yields no orders even if some
    /// are stored with one.
    /// </summary>
    public IEnumerable<SalesOrder> FindByCustomerDocumentNumber(string customerDocumentNumber) {
        return UnitOfWork.CurrentSession.QueryOver<SalesOrder>()
                         .Where(x => x.CustomerDocumentNumber != string.Empty
                                     && x.CustomerDocumentNumber == customerDocumentNumber)
                         .TransformUsing(Transformers.DistinctRootEntity)
                         .List();
    }

    /// <summary>
    /// More than one order with the same serie and number makes SingleOrDefault throw.
    /// </summary>
    public SalesOrder GetBySerialNumber(string serie, int number) {
        return UnitOfWork.CurrentSession.QueryOver<SalesOrder>()
                         .Where(x => x.SerialNumber.SerieName == serie
                                     && x.SerialNumber.Number == number)
                         .SingleOrDefault();
    }
}
