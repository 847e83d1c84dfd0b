/*
 * Detects, totals and deletes training activity for one POS or for every POS of a workplace.
 * Invoices, sales orders and delivery notes count as training when their Serie row has
 * IsForTraining set. Cancellations count when a trainee user made them. The PosBase overloads wrap
 * the POS id in a one-element array and delegate to the int[] overloads. Those overloads run raw
 * SQL on the current unit-of-work session and return an empty or zero result without querying when
 * the array is empty. Payment summaries work on a single POS and list every non-deleted payment
 * method.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;

using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Services.Impl;
public class NHTrainingSessionDAO : ITrainingSessionDAO
{
    /// <summary>
    /// Created here rather than injected. It is used only to turn a workplace into its POS ids.
    /// </summary>
    private readonly NHPosRepository posRepository = new();

    /// <summary>
    /// The checks run in order: invoices, then sales orders, then delivery notes, then
    /// cancellations. The || stops at the first one that finds activity, so later queries run only
    /// when the earlier ones found nothing.
    /// </summary>
    public bool IsThereTrainingActivity(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        return
            GetInvoiceAccountEntries(pos, fromDate, toDate).Any(x => x.Quantity > 0) ||
            GetSalesOrderAccountEntry(pos, fromDate, toDate).Quantity > 0 ||
            GetDeliveryNoteAccountEntry(pos, fromDate, toDate).Quantity > 0 ||
            IsThereTrainingCancellations(pos, fromDate, toDate);
    }

    public bool IsThereTrainingActivity(Workplace workplace, DateTime fromDate, DateTime toDate)
    {
        // Deleted POS are included, so activity recorded on a POS that now has a deletion mark
        // still counts for the workplace.
        var posIds = posRepository.GetPosIdsByWorkplaceIncludingDeleted(workplace);

        return
            GetInvoiceAccountEntries(posIds, fromDate, toDate).Any(x => x.Quantity > 0) ||
            GetSalesOrderAccountEntry(posIds, fromDate, toDate).Quantity > 0 ||
            GetDeliveryNoteAccountEntry(posIds, fromDate, toDate).Quantity > 0 ||
            IsThereTrainingCancellations(posIds, fromDate, toDate);
    }

    public IEnumerable<DocumentAccountEntry> GetInvoiceAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        return GetInvoiceAccountEntries(pos.Id.AsArray(), fromDate, toDate);
    }

    public DocumentAccountEntry GetSalesOrderAccountEntry(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        return GetSalesOrderAccountEntry(pos.Id.AsArray(), fromDate, toDate);
    }

    public DocumentAccountEntry GetDeliveryNoteAccountEntry(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        return GetDeliveryNoteAccountEntry(pos.Id.AsArray(), fromDate, toDate);
    }

    public bool IsThereTrainingCancellations(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        return IsThereTrainingCancellations(pos.Id.AsArray(), fromDate, toDate);
    }

    public bool IsThereTrainingCancellations(int[] posIds, DateTime fromDate, DateTime toDate)
    {
        // A workplace with no POS gives an empty array. Returning here avoids sending an empty
        // in-list to the database.
        if (posIds.Length == 0) {
            return false;
        }

        // Both ends of between are inclusive. Only cancellations with ItemType 'T' made by users
        // with isTrainee = 1 are counted.
        return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	count(*) 
from 
	Cancellation c inner join [User] u on u.Id = c.UserId
where 
	c.PosId in (:posIds) 
	and c.CreationDate between :from and :to
	and u.isTrainee = 1
	and c.ItemType = 'T'")
.SetParameter("from", fromDate)
.SetParameter("to", toDate)
.SetParameterList("posIds", posIds)
.UniqueResult<int>() > 0;
    }

    public IEnumerable<DocumentAccountEntry> GetInvoiceAccountEntries(int[] posIds, DateTime fromDate, DateTime toDate)
    {
        if (posIds.Length == 0) {
            return Enumerable.Empty<DocumentAccountEntry>();
        }

        // AliasToBeanConstructor passes the query's columns to this constructor by position. The
        // column order must stay documentType, baseAmount, taxAmount, surchargeAmount,
        // totalAmount, quantity. Single throws unless there is exactly one six-parameter
        // constructor.
        var resultConstructor = typeof(DocumentAccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 6);

        // Gives one row per invoice Type that has training invoices in range. With none, the list
        // is empty and the Any check in IsThereTrainingActivity is false.
        return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	i.Type ""documentType"", 
	coalesce(sum(i.Gross), 0) ""baseAmount"", 
	coalesce(sum(i.Tax), 0) ""taxAmount"", 
	coalesce(sum(i.Surcharge), 0) ""surchargeAmount"", 
	coalesce(sum(i.Net), 0) ""totalAmount"", 
	count(i.Id) ""quantity"" 
from 
	Invoice i
	inner join Serie s on s.Name = i.Serie and s.IsForTraining = 1
where
	i.PosId in (:posIds) and 
	i.CreationDate between :from and :to
group by
	i.Type")
.SetParameter("from", fromDate)
.SetParameter("to", toDate)
.SetParameterList("posIds", posIds)
.SetResultTransformer(Transformers.AliasToBeanConstructor(resultConstructor))
.List<DocumentAccountEntry>();
    }

    public DocumentAccountEntry GetSalesOrderAccountEntry(int[] posIds, DateTime fromDate, DateTime toDate)
    {
        if (posIds.Length == 0) {
            // A zeroed entry instead of null lets callers read Quantity directly, as
            // IsThereTrainingActivity does.
            return new DocumentAccountEntry(Common.Documents.DocumentType.SalesOrder, 0, 0, 0, 0, 0);
        }

        var resultConstructor = typeof(DocumentAccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 6);

        // There is no group by, so the aggregate always returns exactly one row, even when nothing
        // matches. In that case coalesce turns the null sums into 0 and count gives 0, so
        // UniqueResult yields a zero entry rather than null. The document type is not a column, so
        // it is passed in and cast to integer. Orders with a FrozenDate are left out, and the
        // range is tested on the order's Date column.
        return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	cast(:documentType as integer) ""documentType"", 
	coalesce(sum(o.Gross), 0) ""baseAmount"", 
	coalesce(sum(o.Tax), 0) ""taxAmount"", 
	coalesce(sum(o.Surcharge), 0) ""surchargeAmount"", 
	coalesce(sum(o.Net), 0) ""totalAmount"", 
	count(o.Id) ""quantity"" 
from 
	SalesOrder o
	inner join Serie s on s.Name = o.Serie and s.IsForTraining = 1
where
	o.FrozenDate is null and 
	o.PosId in (:posIds) and 
	o.""Date"" between :from and :to")
.SetParameter("from", fromDate)
.SetParameter("to", toDate)
.SetParameterList("posIds", posIds)
.SetParameter("documentType", Common.Documents.DocumentType.SalesOrder)
.SetResultTransformer(Transformers.AliasToBeanConstructor(resultConstructor))
.UniqueResult<DocumentAccountEntry>();
    }

    public DocumentAccountEntry GetDeliveryNoteAccountEntry(int[] posIds, DateTime fromDate, DateTime toDate)
    {
        if (posIds.Length == 0) {
            return new DocumentAccountEntry(Common.Documents.DocumentType.DeliveryNote, 0, 0, 0, 0, 0);
        }

        var resultConstructor = typeof(DocumentAccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 6);

        // Same single-row aggregate shape as the sales order query. Frozen delivery notes are
        // excluded and the range is tested on CreationDate.
        return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	cast(:documentType as integer) ""documentType"", 
	coalesce(sum(d.Gross), 0) ""baseAmount"", 
	coalesce(sum(d.Tax), 0) ""taxAmount"", 
	coalesce(sum(d.Surcharge), 0) ""surchargeAmount"", 
	coalesce(sum(d.Net), 0) ""totalAmount"", 
	count(d.Id) ""quantity"" 
from 
	DeliveryNote d
	inner join Serie s on s.Name = d.Serie and s.IsForTraining = 1
where
	d.FrozenDate is null and 
	d.PosId in (:posIds) and 
	d.CreationDate between :from and :to")
.SetParameter("from", fromDate)
.SetParameter("to", toDate)
.SetParameterList("posIds", posIds)
.SetParameter("documentType", Common.Documents.DocumentType.DeliveryNote)
.SetResultTransformer(Transformers.AliasToBeanConstructor(resultConstructor))
.UniqueResult<DocumentAccountEntry>();
    }

    public IEnumerable<PaymentAccountEntry> GetInvoicePaymentAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        // The four columns map by position onto description, netAmount, isCash and quantity.
        var resultConstructor = typeof(PaymentAccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 4);

        // PaymentMethod drives a left join, so each non-deleted method gets a row. Methods with no
        // training payments show 0 amount and 0 quantity. Amount is PaidAmount minus ChangeAmount.
        // Rows whose method Id is 1 get isCash true. Invoice payments are linked by InvoiceId and
        // filtered on the invoice's PosId.
        return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	(:documentName + '/' + m.Name) ""description"", coalesce(x.Amount, 0) ""netAmount"", cast(case when m.Id = 1 then 1 else 0 end as bit) ""isCash"", coalesce(x.Quantity, 0) ""quantity""
from 
	PaymentMethod m
	left outer join (
		select 
			p.MethodId, 
			sum(p.PaidAmount - p.ChangeAmount) Amount,
			count(*) Quantity
		from 
			DocumentPayment p 
			inner join Invoice i
				on p.InvoiceId = i.Id
				and p.""Date"" between :from and :to
				and i.PosId = :posId
			inner join Serie s on s.Name = i.Serie and s.IsForTraining = 1
		group by p.MethodId) x on m.Id = x.MethodId
where
	m.DeletionDate is null")
.SetParameter("from", fromDate)
.SetParameter("to", toDate)
.SetParameter("posId", pos.Id)
.SetParameter("documentName", Localize.Text(Res.Doc.ESCPOS_INVOICE))
.SetResultTransformer(Transformers.AliasToBeanConstructor(resultConstructor))
.List<PaymentAccountEntry>();
    }

    public IEnumerable<PaymentAccountEntry> GetSalesOrderPaymentAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        var resultConstructor = typeof(PaymentAccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 4);

        // Unlike the invoice query, payments are linked to orders through TicketId and filtered on
        // the payment's own PosId.
        return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	(:documentName + '/' + m.Name) ""description"", coalesce(x.Amount, 0) ""netAmount"", cast(case when m.Id = 1 then 1 else 0 end as bit) ""isCash"", coalesce(x.Quantity, 0) ""quantity""
from 
	PaymentMethod m
	left outer join (
		select 
			p.MethodId, 
			sum(p.PaidAmount - p.ChangeAmount) Amount,
			count(*) Quantity
		from 
			DocumentPayment p 
			inner join SalesOrder so
				on p.TicketId = so.TicketId
				and p.""Date"" between :from and :to
				and p.PosId = :posId 
			inner join Serie s on s.Name = so.Serie and s.IsForTraining = 1
		group by p.MethodId) x on m.Id = x.MethodId
where
	m.DeletionDate is null")
    .SetParameter("from", fromDate)
    .SetParameter("to", toDate)
    .SetParameter("posId", pos.Id)
    .SetParameter("documentName", Common.Documents.DocumentType.SalesOrder.GetDescription())
    .SetResultTransformer(Transformers.AliasToBeanConstructor(resultConstructor))
    .List<PaymentAccountEntry>();
    }

    public IEnumerable<PaymentAccountEntry> GetDeliveryNotePaymentAccountEntries(PosBase pos, DateTime fromDate, DateTime toDate)
    {
        var resultConstructor = typeof(PaymentAccountEntry).GetConstructors().Single(x => x.GetParameters().Length == 4);

        // Same as the sales order payment query, but payments are matched by TicketId to delivery
        // notes.
        return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select 
	(:documentName + '/' + m.Name) ""description"", coalesce(x.Amount, 0) ""netAmount"", cast(case when m.Id = 1 then 1 else 0 end as bit) ""isCash"", coalesce(x.Quantity, 0) ""quantity""
from 
	PaymentMethod m
	left outer join (
		select 
			p.MethodId, 
			sum(p.PaidAmount - p.ChangeAmount) Amount,
			count(*) Quantity
		from 
			DocumentPayment p 
			inner join DeliveryNote d
				on p.TicketId = d.TicketId
				and p.""Date"" between :from and :to
				and p.PosId = :posId 
			inner join Serie s on s.Name = d.Serie and s.IsForTraining = 1
		group by p.MethodId) x on m.Id = x.MethodId
where
	m.DeletionDate is null")
    .SetParameter("from", fromDate)
    .SetParameter("to", toDate)
    .SetParameter("posId", pos.Id)
    .SetParameter("documentName", Common.Documents.DocumentType.DeliveryNote.GetDescription())
    .SetResultTransformer(Transformers.AliasToBeanConstructor(resultConstructor))
    .List<PaymentAccountEntry>();
    }

    public void DeleteActivity(PosBase pos)
    {
        DeleteActivity(pos.ToMaybe());
    }

    private void DeleteActivity(Maybe<PosBase> pos)
    {
        // With no POS the parameter is -1, which is what DeleteAllActivity sends.
        // SetMinTimeout(300) sets a floor on this statement's timeout before ExecuteUpdate.
        UnitOfWork.CurrentSession.GetNamedQuery("DeleteTrainingActivity")
            .SetParameter("posId", pos.Convert(x => x.Id).GetValueOr(-1))
            .SetMinTimeout(300)
            .ExecuteUpdate();
    }

    public void DeleteAllActivity()
    {
        DeleteActivity(Maybe<PosBase>.Empty);
    }
}
