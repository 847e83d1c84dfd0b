/*
 * Reads and writes invoices through the current unit-of-work session, mixing raw SQL id lookups
 * with NHibernate entity loads. Single-invoice lookups by ticket, TicketBAI data or SIF settings
 * first fetch one id by SQL and then load the invoice with Get. Batch lookups go through
 * FindByIds, which first loads the referenced tickets and delivery notes into the session and then
 * queries the invoices with their payments and items. FindByBusinessDay follows the same order: it
 * preloads the day's tickets, then queries the day's invoices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using NHibernate.Criterion;
using NHibernate.Transform;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Common.Extensions;
using NHibernate;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Persistence.Repositories;

public class NHInvoiceRepository : IInvoiceRepository
{
    public void Add(Invoice invoice)
    {
        UnitOfWork.CurrentSession.Save(invoice);
        // Flushing right after the save sends the insert to the database now, not when the unit of
        // work ends.
        UnitOfWork.CurrentSession.Flush();
    }

    public Invoice FindById(int id)
    {
        return UnitOfWork.CurrentSession.Get<Invoice>(id);
    }

    public IEnumerable<Invoice> FindByIds(int[] invoiceIds)
    {
        return FindByIds(invoiceIds, 500);
    }

    /// <summary>
    /// Passes the ids and the partition size to EnumerableExtensions.Partition and runs the three
    /// queries below once for each group it yields. SelectMany joins the per-group lists, and
    /// ToList runs every query before returning.
    /// </summary>
    private IEnumerable<Invoice> FindByIds(int[] invoiceIds, int partition)
    {
        return EnumerableExtensions.Partition(invoiceIds, partition).SelectMany(ids =>
        {
            var ticketAndDeliveryNoteIds = UnitOfWork.CurrentSession
                .CreateSQLQuery("select ItemId, ItemType from InvoiceItem where InvoiceId in (:invoiceIds)")
                .SetParameterList("invoiceIds", ids).List<object[]>();
            // Item rows of type "T" become ticket ids and rows of type "D" become delivery note
            // ids. Rows of any other type are ignored.
            var ticketIds = ticketAndDeliveryNoteIds.Where(x => object.Equals(x[1], "T")).Select(x => Convert.ToInt32(x[0])).ToArray();
            var deliveryNoteIds = ticketAndDeliveryNoteIds.Where(x => object.Equals(x[1], "D")).Select(x => Convert.ToInt32(x[0])).ToArray();

            // The returned list is discarded. The query only loads these tickets, with their
            // payment items and offers, into the session, so the invoice items loaded next find
            // them there.
            UnitOfWork.CurrentSession.CreateCriteria<Ticket>()
                .Add(Restrictions.In("Id", ticketIds.ToArray()))
                .Fetch(NHibernate.SelectMode.Fetch, "Payments.items")
                .Fetch(NHibernate.SelectMode.Fetch, "Offers").SetMinTimeout(300)
                .List<Ticket>();

            UnitOfWork.CurrentSession.CreateCriteria<DeliveryNote>()
            .Add(Restrictions.In("Id", deliveryNoteIds.ToArray()))
                .SetMinTimeout(300)
                .List<DeliveryNote>();

            // Fetch-joining both ClosingPayments and Items repeats each invoice row once per
            // joined child, so DistinctRootEntity reduces the result to one Invoice per id.
            return UnitOfWork.CurrentSession.QueryOver<Invoice>().WhereRestrictionOn(x => x.Id).IsIn(ids)
                .Fetch(NHibernate.SelectMode.Fetch, x => x.ClosingPayments)
                .Fetch(NHibernate.SelectMode.Fetch, x => x.Items)
                .TransformUsing(Transformers.DistinctRootEntity)
                .List();
        }).ToList();
    }

    public IEnumerable<Invoice> FindRefundsOf(int ownerInvoiceId)
    {
        return UnitOfWork.CurrentSession.QueryOver<Invoice>()
            .Where(x => x.RelatedInvoice.Id == ownerInvoiceId && (x.Type == DocumentType.BasicRefund || x.Type == DocumentType.StandardRefund))
            .TransformUsing(Transformers.DistinctRootEntity)
            .List();
    }

    public Invoice FindByTicketBAIData(int ticketBAIDataId)
    {
        // UniqueResult gives null when no invoice has this TicketBAI data, and null is then
        // returned without calling Get.
        var invoiceId = UnitOfWork.CurrentSession
            .CreateSQLQuery("select Id from Invoice where TicketBAIDataId = :ticketBAIDataId")
            .SetParameter("ticketBAIDataId", ticketBAIDataId).UniqueResult<int?>();
        if (!invoiceId.HasValue)
        {
            return null;
        }
        return UnitOfWork.CurrentSession.Get<Invoice>(invoiceId.Value);
    }

    public IEnumerable<Invoice> FindByVerifactuData(int[] verifactuDataIds)
    {
        var invoiceIds = UnitOfWork.CurrentSession
            .CreateSQLQuery("select Id from Invoice where VerifactuDataId in (:verifactuDataId)")
            .SetParameterList("verifactuDataId", verifactuDataIds).List<int>().ToArray();
        return FindByIds(invoiceIds);
    }

    /// <summary>
    /// Returns the invoice with the highest Id whose Verifactu data belongs to these SIF settings
    /// and this workplace. A null workplaceId is sent as 0, and the SQL treats a null WorkplaceId
    /// as 0, so null matches rows that have no workplace. Returns Maybe.Empty when nothing matches.
    /// </summary>
    public Maybe<Invoice> FindLastBySifSettings(int sifSettingsId, int? workplaceId)
    {
        var invoiceId = UnitOfWork.CurrentSession
            .CreateSQLQuery(@"
select top 1 i.Id from Invoice i inner join VerifactuData vd
on i.VerifactuDataId = vd.Id
where vd.SifSettingsId = :sifSettingsId
and ISNULL(vd.WorkplaceId, 0) = :workplaceId
order by i.Id desc")
            .SetParameter("sifSettingsId", sifSettingsId).
            SetParameter("workplaceId", workplaceId ?? 0)
            .UniqueResult<int?>();
        if (!invoiceId.HasValue)
        {
            return Maybe<Invoice>.Empty;
        }
        return UnitOfWork.CurrentSession.Get<Invoice>(invoiceId.Value);
    }

    /// <summary>
    /// SingleOrDefault returns null when nothing matches and throws if more than one distinct
    /// invoice has this series and number.
    /// </summary>
    public Invoice FindBySerialNumber(string serie, int number)
    {
        return UnitOfWork.CurrentSession.QueryOver<Invoice>()
            .Where(x => x.SerialNumber.SerieName == serie && x.SerialNumber.Number == number)
            .TransformUsing(Transformers.DistinctRootEntity)
            .List()
            .SingleOrDefault();
    }

    public Invoice FindByTicketId(int ticketId)
    {
        var invoiceId = UnitOfWork.CurrentSession
            .CreateSQLQuery("select InvoiceId from InvoiceItem where TicketId = :ticketId")
            .SetParameter("ticketId", ticketId).UniqueResult<int?>();
        if (!invoiceId.HasValue)
        {
            return null;
        }
        return UnitOfWork.CurrentSession.Get<Invoice>(invoiceId.Value);
    }

    /// <summary>
    /// Returns the day's invoices with their payments, limited to those with a null ProcessedDate
    /// unless includeProcessed is set. A null workplaceIds applies no workplace filter. Otherwise
    /// tickets are filtered through OpenerPos, Group and Workplace, and invoices through Pos, Group
    /// and Workplace.
    /// </summary>
    public IEnumerable<Invoice> FindByBusinessDay(DateTime businessDay, int[] workplaceIds = null, bool includeProcessed = false)
    {
        var ticketsCriteria = UnitOfWork.CurrentSession.CreateCriteria<Ticket>()
            .Add(Restrictions.Eq("BusinessDay", businessDay))
            .Fetch(NHibernate.SelectMode.Fetch, "Payments.items")
            .Fetch(NHibernate.SelectMode.Fetch, "Offers");

        if (workplaceIds != null)
        {
            ticketsCriteria
                .CreateCriteria("OpenerPos")
                .CreateCriteria("Group")
                .CreateCriteria("Workplace")
                .Add(Restrictions.In("Id", workplaceIds));
        }

        ticketsCriteria.SetMinTimeout(300).List<Ticket>();

        var invoicesCriteria = DetachedCriteria.For<Invoice>()
            .Add(Restrictions.Eq("BusinessDay", businessDay));
        if (!includeProcessed)
        {
            invoicesCriteria.Add(Restrictions.IsNull("ProcessedDate"));
        }
        invoicesCriteria.Fetch(NHibernate.SelectMode.Fetch, "Payments")
            .SetResultTransformer(Transformers.DistinctRootEntity);

        if (workplaceIds != null)
        {
            invoicesCriteria
                .CreateCriteria("Pos")
                .CreateCriteria("Group")
                .CreateCriteria("Workplace")
                .Add(Restrictions.In("Id", workplaceIds));
        }

        return
            invoicesCriteria.GetExecutableCriteria(UnitOfWork.CurrentSession)
            .SetMinTimeout(300)
            .List<Invoice>()
            .ToList();
    }
}
