/*
 * Rebuilds closed tickets as invoice documents, entirely through SQL run on the IDBContext passed
 * into each method. ConvertClosedTicketsToInvoicesAndRefunds runs five steps in a fixed order.
 * First, numbered tickets with Status 2 or 3 get sign-flipped copies, numbered in serie TA for
 * DocumentType 'R' and DA for DocumentType 'T'. Next, Status 3 tickets with an InvoiceSerie get
 * positive copies numbered by that serie. Then each numbered ticket whose TicketSerie names a
 * Serie row becomes an Invoice with InvoiceItem and DocumentPayment rows, and unreferenced
 * negative tickets are deleted. Each copy step adds a temporary OriginalId column to link new rows
 * to their sources, and drops it before it returns.
 */
using System;
using System.Linq;

namespace CALVILIO.POS.Infrastructure.DB.Impl.Migrations.Mini
{
	public partial class MiniMigration_16_0_0
	{
		/// <summary>
		/// Holds no fields; every method works only through the IDBContext it receives, which is
		/// why Up can create an instance, call it once and discard it.
		/// </summary>
		class InvoiceMigrator
		{
			/// <summary>
			/// The order carries dependencies. The two mirror steps must run before the move step,
			/// because MoveTicketsAndRefundsToInvoices turns every numbered ticket into an invoice,
			/// and that includes the TA and DA copies. DeletePhantomRefunds must come last because
			/// it keeps only the negative tickets that an InvoiceItem, Cancellation, DeliveryNote
			/// or Reservation row points to.
			/// </summary>
			public void ConvertClosedTicketsToInvoicesAndRefunds(IDBContext db)
			{
				CopyCancelledAndInvoicedRefundsInRegularProfileAsTickets(db);
				// The TA step dropped its sqTemp and OriginalId before returning, so this step can
				// create both again without a collision.
				CopyCancelledAndInvoicedTicketsInRegularProfileAsRefunds(db);
				// The copies made by the two steps above have a null InvoiceSerie, so this step's
				// Status 3 and InvoiceSerie filter does not select them again.
				CopyInvoicedTicketsAndRefundsAsInvoices(db);
				// Reads TicketSerie and TicketNumber, which all three copy steps above have filled
				// for their new rows.
				MoveTicketsAndRefundsToInvoices(db);
				// Runs after the InvoiceItem rows exist; before that, every negative ticket would
				// look unreferenced.
				DeletePhantomRefunds(db);
			}

			/// <summary>
			/// Makes a negated mirror of each ticket that has Status 2 or 3, a TicketNumber and
			/// DocumentType 'R'. The mirrors are numbered 1, 2, 3 and so on from sqTemp, in serie
			/// TA. Its lines are then copied with TotalAmount, TotalCostPrice, Quantity and
			/// CashDiscount negated, and its payments with PaidAmount and ChangeAmount negated.
			/// Last, the LastNumber of serie TA is set to the highest number handed out, or to 0
			/// when nothing was copied.
			/// </summary>
			private void CopyCancelledAndInvoicedRefundsInRegularProfileAsTickets(IDBContext db)
			{
				// Se añade esta columna temporalmente para que permita enlazar los tickets creados por el migrador
				//con los Tickets de los que se han generado.
				db.ExecuteNonQuery(@"alter table Ticket add OriginalId integer");
				db.ExecuteNonQuery(@"alter table TicketLine add OriginalLineId integer");

				// A newly created generator hands out 1 on its first next value, so the first TA
				// copy gets TicketNumber 1.
				db.ExecuteNonQuery(@"create generator sqTemp");

				// Each row gets a new Id from sqTicket and keeps its source Id in OriginalId.
				// FrozenDate and ClosingDate take InvoiceDate, otherwise CancelDate, otherwise one
				// second after ClosingDate or CreationDate; a ticket closed at 10:00:00 with
				// neither date gets 10:00:01. Money columns are negated while rates are kept, so
				// Net 12.50 becomes -12.50. InvoiceSerie and InvoiceNumber are set to null, so the
				// invoice copy step skips these rows. The left join yields one copy per matching
				// cancel or invoice audit event, or a single copy when none match.
				db.ExecuteNonQuery(@"
insert into Ticket (
	Id,
	Profile,
	OriginalId, FrozenDate,
	Type,
	OpenerUserId, 
	Status,
	PrepaidAmount,
	CreationDate, BusinessDay,
	DocumentType, PriceListId, 
	CashDiscount, DiscountRate,
	HasBeenPrintedAfterClose,
	PrintCount, 
	TicketSerie, 
	TicketNumber, 
	ClosingDate, 
	CollecterUserId, 
	CollecterPosId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	InvoiceSerie, InvoiceNumber, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
    Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select 
	(select next value for sqTicket from rdb$database),
	t.Profile,
	t.Id, coalesce(InvoiceDate, CancelDate, dateadd(1 second to coalesce(ClosingDate, CreationDate))),
	pl.TicketType,
	OpenerUserId,
	Status,
	PrepaidAmount,
	CreationDate, BusinessDay,
	t.DocumentType, PriceListId, 
	-CashDiscount, DiscountRate,
	HasBeenPrintedAfterClose,
	PrintCount, 
	'TA', 
	(select next value for sqTemp from rdb$database), 
	coalesce(InvoiceDate, CancelDate, dateadd(1 second to coalesce(ClosingDate, CreationDate))),
	coalesce(InvoiceUserId, CancelUserId, CollecterUserId), -- Los ticket cancelados y migrados no tienen el CancelUserId
	coalesce(e.PosId, CollecterPosId),
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	null, null, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
	-Net, -Gross, -Tax, -Surcharge,
	-Tax1Net, -Tax1Gross, -Tax1Tax, Tax1Rate, -Tax1Surcharge, Tax1SurchargeRate,
	-Tax2Net, -Tax2Gross, -Tax2Tax, Tax2Rate, -Tax2Surcharge, Tax2SurchargeRate,
	-Tax3Net, -Tax3Gross, -Tax3Tax, Tax3Rate, -Tax3Surcharge, Tax3SurchargeRate,
	-Tax4Net, -Tax4Gross, -Tax4Tax, Tax4Rate, -Tax4Surcharge, Tax4SurchargeRate,
	-Tax5Net, -Tax5Gross, -Tax5Tax, Tax5Rate, -Tax5Surcharge, Tax5SurchargeRate,
	-Tax6Net, -Tax6Gross, -Tax6Tax, Tax6Rate, -Tax6Surcharge, Tax6SurchargeRate,
	-Tax7Net, -Tax7Gross, -Tax7Tax, Tax7Rate, -Tax7Surcharge, Tax7SurchargeRate,
	-Tax8Net, -Tax8Gross, -Tax8Tax, Tax8Rate, -Tax8Surcharge, Tax8SurchargeRate,
	-Tax9Net, -Tax9Gross, -Tax9Tax, Tax9Rate, -Tax9Surcharge, Tax9SurchargeRate,
	-Tax10Net, -Tax10Gross, -Tax10Tax, Tax10Rate, -Tax10Surcharge, Tax10SurchargeRate
from 
	Ticket t
	inner join PriceList pl on pl.Id = t.PriceListId
	left outer join AuditEvent e on 
		t.Id = e.TicketId
		and e.Type in (20001 /*cancel*/, 20007 /*invoice*/)
where 
	Status in (2,3) and TicketNumber is not null and DocumentType = 'R'
order by
	BusinessDay, coalesce(InvoiceDate, CancelDate)");

				//Copia las líneas
				db.ExecuteNonQuery(@"
insert into TicketLine (
	Id,
	OriginalLineId,
	TotalAmount, UnitPrice, TotalCostPrice, UnitCostPrice,
	Quantity, DiscountRate, CashDiscount, HasBeenPrinted,
	ProductId, ProductName, ProductPrice, 
	ColorId, ColorName, SizeId, SizeName, 
	VatId, VatRate, SurchargeRate,
	TicketId, TicketLineIndex)
select
	(select next value for sqTicketLine from rdb$database),
	l.Id,
	-l.TotalAmount, l.UnitPrice, -l.TotalCostPrice, l.UnitCostPrice,
	-l.Quantity, l.DiscountRate, -l.CashDiscount, l.HasBeenPrinted,
	l.ProductId, l.ProductName, l.ProductPrice,
	l.ColorId, l.ColorName, l.SizeId, l.SizeName, 
	l.VatId, l.VatRate, l.SurchargeRate,
	new.Id, l.TicketLineIndex
from 
	Ticket new 
	inner join Ticket original on
		new.OriginalId = original.Id
	inner join TicketLine l on 
		l.TicketId = original.Id");

				//Copia los pagos
				db.ExecuteNonQuery(@"
insert into TicketPayment(
	TicketId, MethodId, PaidAmount, ChangeAmount, TicketPaymentIndex)
select
	new.Id, tp.MethodId, -tp.PaidAmount, -tp.ChangeAmount, tp.TicketPaymentIndex
from 
	Ticket new 
	inner join Ticket original on new.OriginalId = original.Id
	inner join TicketPayment tp on original.Id = tp.TicketId");

				//Actualiza el Serie.LastNumber de TA una vez creados todos los tickets
				db.ExecuteNonQuery(@"
update Serie 
set LastNumber = coalesce((select max(TicketNumber) from Ticket where OriginalId is not null), 0)
where Name = 'TA'");

				//Se elimina la columna temporal
				db.RemoveColumn("TicketLine", "OriginalLineId");
				// OriginalId can only go after the line copy, the payment copy and the TA
				// LastNumber update, which all join or filter on it. Because the column is
				// re-added empty by the next step, its values here never mix with that step's
				// copies.
				db.RemoveColumn("Ticket", "OriginalId");
				// Firebird rejects creating a generator that already exists, so sqTemp is dropped
				// before the DA step creates it again.
				db.ExecuteNonQuery(@"drop generator sqTemp");
			}

			/// <summary>
			/// Removes tickets with a negative Net that no InvoiceItem, Cancellation, DeliveryNote
			/// or Reservation row references. It deletes their payments and lines before the ticket
			/// rows, so the child rows are gone by the time their ticket is deleted.
			/// </summary>
			private void DeletePhantomRefunds(IDBContext db)
			{
				// The subquery starts from TicketLine, so only tickets that have at least one line
				// have their payments removed here.
				db.ExecuteNonQuery(@"
				delete from TicketPayment 
				where TicketId in(
					  select t.Id
					  from TicketLine l
						   inner join Ticket t on l.TicketId = t.Id
						   left outer join InvoiceItem ii on ii.TicketId = t.Id
						   left outer join Cancellation c on c.TicketId = t.Id
					       left outer join DeliveryNote d on d.TicketId = t.Id
						   left outer join Reservation r on r.TicketId = t.Id
					  where
						   ii.TicketId is null and c.TicketId is null and d.TicketId is null and r.TicketId is null				
						   and t.Net < 0		
				)");

				// Applies the same filter as the payment delete, but collects line Ids instead of
				// ticket Ids, and it has to run before the ticket delete.
				db.ExecuteNonQuery(@"
				delete from TicketLine
				where Id in (
					  select l.Id
					  from TicketLine l
						   inner join Ticket t on l.TicketId = t.Id
						   left outer join InvoiceItem ii on ii.TicketId = t.Id
						   left outer join Cancellation c on c.TicketId = t.Id
					       left outer join DeliveryNote d on d.TicketId = t.Id
						   left outer join Reservation r on r.TicketId = t.Id
					  where
						   ii.TicketId is null and c.TicketId is null and d.TicketId is null and r.TicketId is null				
						   and t.Net < 0)");

				// Uses NOT EXISTS on the ticket row itself, so unlike the two deletes above it
				// also matches negative tickets that have no lines.
				db.ExecuteNonQuery(@"
				delete from Ticket t
				where 
					t.Net < 0 
					and not exists(select 1 from InvoiceItem ii where ii.TicketId = t.Id)
					and not exists(select 1 from Cancellation c where c.TicketId = t.Id)
					and not exists(select 1 from DeliveryNote d where d.TicketId = t.Id)
					and not exists(select 1 from Reservation r where r.TicketId = t.Id)");
			}

			/// <summary>
			/// Makes a positive copy of each ticket that has Status 3 and an InvoiceSerie. The copy
			/// is numbered with the source's InvoiceSerie and InvoiceNumber instead of its ticket
			/// numbering. Lines and payments are copied unchanged, and no Serie LastNumber is
			/// touched, because the numbers already exist in the source.
			/// </summary>
			private void CopyInvoicedTicketsAndRefundsAsInvoices(IDBContext db)
			{
				// Se añade esta columna temporalmente para que permita enlazar los tickets creados por el migrador
				//con los Tickets de los que se han generado.
				db.ExecuteNonQuery(@"alter table Ticket add OriginalId integer");
				db.ExecuteNonQuery(@"alter table TicketLine add OriginalLineId integer");

				// InvoiceDate fills FrozenDate, CreationDate and ClosingDate, and InvoiceUserId
				// fills both OpenerUserId and CollecterUserId, so the copy is dated and owned as
				// at invoicing. A ticket sold on one day and invoiced at 18:30 the next gets
				// CreationDate 18:30 of that next day. InvoiceSerie and InvoiceNumber move into
				// TicketSerie and TicketNumber and are cleared on the copy. Only audit events of
				// type 20007 are joined for PosId.
				db.ExecuteNonQuery(@"
insert into Ticket (
	Id,
	OriginalId, FrozenDate,
	Type,
	OpenerUserId, 
	Status,
	Profile, 
	PrepaidAmount,
	CreationDate, BusinessDay,
	DocumentType, PriceListId, 
	CashDiscount, DiscountRate,
	HasBeenPrintedAfterClose,
	PrintCount,
	TicketSerie, 
	TicketNumber, 
	ClosingDate, 
	CollecterUserId, 
	CollecterPosId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	InvoiceSerie, InvoiceNumber, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
    Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select 
	(select next value for sqTicket from rdb$database),
	t.Id, InvoiceDate,
	pl.TicketType,
	InvoiceUserId,
	Status, 
	Profile, PrepaidAmount, InvoiceDate, BusinessDay,
	t.DocumentType, PriceListId, 
	CashDiscount, DiscountRate, 
	HasBeenPrintedAfterClose,
	PrintCount,
	InvoiceSerie, 
	InvoiceNumber,
	InvoiceDate,
	InvoiceUserId,
	coalesce(e.PosId, CollecterPosId),
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	null, null, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
	Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate
from 
	Ticket t 
	inner join PriceList pl on pl.Id = t.PriceListId
	left outer join AuditEvent e on 
		t.Id = e.TicketId and e.Type = 20007
where 
	Status = 3 and InvoiceSerie is not null
order by
	BusinessDay, CreationDate");

				//Copia las líneas
				db.ExecuteNonQuery(@"
insert into TicketLine (
	Id,
	OriginalLineId,
	TotalAmount, UnitPrice, TotalCostPrice, UnitCostPrice,
	OrderedQuantity, DiscountRate, CashDiscount, HasBeenPrinted,
	ProductId, ProductName, ProductPrice,
	VatId, VatRate, SurchargeRate,
	SizeId, SizeName, ColorId, ColorName,
	TicketId, TicketLineIndex)
select
	(select next value for sqTicketLine from rdb$database),
	l.Id,
	l.TotalAmount, l.UnitPrice, l.TotalCostPrice, l.UnitCostPrice,
	l.OrderedQuantity, l.DiscountRate, l.CashDiscount, l.HasBeenPrinted,
	l.ProductId, l.ProductName, l.ProductPrice, 
	l.VatId, l.VatRate, l.SurchargeRate,
	l.SizeId, l.SizeName, l.ColorId, l.ColorName,
	new.Id, l.TicketLineIndex
from 
	Ticket new 
	inner join Ticket original on
		new.OriginalId = original.Id
	inner join TicketLine l on 
		l.TicketId = original.Id");

				//Copia los pagos
				db.ExecuteNonQuery(@"
insert into TicketPayment(
	TicketId, MethodId, PaidAmount, ChangeAmount, TicketPaymentIndex)
select
	new.Id, tp.MethodId, tp.PaidAmount, tp.ChangeAmount, tp.TicketPaymentIndex
from 
	Ticket new 
	inner join Ticket original on new.OriginalId = original.Id
	inner join TicketPayment tp on original.Id = tp.TicketId");
				
				//Se elimina la columna temporal
				db.RemoveColumn("TicketLine", "OriginalLineId");
				// Once OriginalId is gone, nothing links an invoice copy to its source. If the
				// source also has a TicketNumber, both rows become separate invoices in
				// MoveTicketsAndRefundsToInvoices.
				db.RemoveColumn("Ticket", "OriginalId");
			}
			/// <summary>
			/// Works like the TA step, selecting tickets with Status 2 or 3, a TicketNumber and
			/// DocumentType 'T' instead. The copies go to serie DA and are numbered from 1 by a
			/// freshly created sqTemp. They are dated, attributed and negated the same way, and the
			/// line copy negates OrderedQuantity.
			/// </summary>
			private void CopyCancelledAndInvoicedTicketsInRegularProfileAsRefunds(IDBContext db)
			{
				// Se utiliza la serie DA porque contando todos los tipos de documentos solo hay 10 documentos.
				// Al contar solo los documntos de tiket y DA, los tickets y las DA caen entre los 100 y no provoca ningún problema.
				//Este ticket se guarda en DA para evitar que salten las cajas

				// Se añade esta columna temporalmente para que permita enlazar los tickets creados por el migrador
				//con los Tickets de los que se han generado.
				db.ExecuteNonQuery(@"alter table Ticket add OriginalId integer");
				db.ExecuteNonQuery(@"alter table TicketLine add OriginalLineId integer");

				// Se añade un generador temporal para tener un número consecutivo para la columna TicketNumber y evitar que salten las cajas.
				db.ExecuteNonQuery(@"create generator sqTemp");

				// TicketSerie comes from a subquery on Serie, so it is null when no serie named DA
				// exists. AddDocumentSeries, which Up runs earlier, inserts that serie. A copy
				// with a null TicketSerie finds no Serie row in the move step's inner join and so
				// gets no invoice.
				db.ExecuteNonQuery(@"
insert into Ticket (
	Id, 
	Profile,
	OriginalId, FrozenDate,
	Type,
	OpenerUserId, 
	Status,
	PrepaidAmount,
	CreationDate, BusinessDay,
	DocumentType, PriceListId, 
	CashDiscount, DiscountRate,
	HasBeenPrintedAfterClose,
	PrintCount, 
	TicketSerie, 
	TicketNumber, 
	ClosingDate, 
	CollecterUserId, 
	CollecterPosId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	InvoiceSerie, InvoiceNumber, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
    Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select 
	(select next value for sqTicket from rdb$database),
	t.Profile,
	t.Id, coalesce(InvoiceDate, CancelDate, dateadd(1 second to coalesce(ClosingDate, CreationDate))),
	pl.TicketType,
	OpenerUserId,
	Status,
	PrepaidAmount,
	CreationDate, BusinessDay,
	t.DocumentType, PriceListId, 
	-CashDiscount, DiscountRate,
	HasBeenPrintedAfterClose,
	PrintCount, 
	(select se.Name from Serie se where Name = 'DA'), 
	(select next value for sqTemp from rdb$database),
	coalesce(InvoiceDate, CancelDate, dateadd(1 second to coalesce(ClosingDate, CreationDate))),
	coalesce(InvoiceUserId, CancelUserId, CollecterUserId), -- Los ticket cancelados y migrados no tienen el CancelUserId
	coalesce(e.PosId, CollecterPosId),
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, 
	CustomerStreet, CustomerCity, CustomerZipCode, CustomerRegion,
	null, null, InvoiceDate, InvoiceUserId,
	CancelDate, CancelReason, CancelUserId, 
	-Net, -Gross, -Tax, -Surcharge,
	-Tax1Net, -Tax1Gross, -Tax1Tax, Tax1Rate, -Tax1Surcharge, Tax1SurchargeRate,
	-Tax2Net, -Tax2Gross, -Tax2Tax, Tax2Rate, -Tax2Surcharge, Tax2SurchargeRate,
	-Tax3Net, -Tax3Gross, -Tax3Tax, Tax3Rate, -Tax3Surcharge, Tax3SurchargeRate,
	-Tax4Net, -Tax4Gross, -Tax4Tax, Tax4Rate, -Tax4Surcharge, Tax4SurchargeRate,
	-Tax5Net, -Tax5Gross, -Tax5Tax, Tax5Rate, -Tax5Surcharge, Tax5SurchargeRate,
	-Tax6Net, -Tax6Gross, -Tax6Tax, Tax6Rate, -Tax6Surcharge, Tax6SurchargeRate,
	-Tax7Net, -Tax7Gross, -Tax7Tax, Tax7Rate, -Tax7Surcharge, Tax7SurchargeRate,
	-Tax8Net, -Tax8Gross, -Tax8Tax, Tax8Rate, -Tax8Surcharge, Tax8SurchargeRate,
	-Tax9Net, -Tax9Gross, -Tax9Tax, Tax9Rate, -Tax9Surcharge, Tax9SurchargeRate,
	-Tax10Net, -Tax10Gross, -Tax10Tax, Tax10Rate, -Tax10Surcharge, Tax10SurchargeRate
from 
	Ticket t
	inner join PriceList pl on pl.Id = t.PriceListId
	left outer join AuditEvent e on 
		t.Id = e.TicketId
		and e.Type in (20001 /*cancel*/, 20007 /*invoice*/)
where 
	Status in (2,3) and TicketNumber is not null and DocumentType = 'T'
order by
	BusinessDay, coalesce(InvoiceDate, CancelDate)");

				//Copia las líneas
				db.ExecuteNonQuery(@"
insert into TicketLine (
	Id,
	OriginalLineId,
	TotalAmount, UnitPrice, TotalCostPrice, UnitCostPrice,
	OrderedQuantity, DiscountRate, CashDiscount, HasBeenPrinted, 
	ProductId, 
	ProductName, ProductPrice, 
	VatId, VatRate, SurchargeRate,
	SizeId, SizeName, ColorId, ColorName,
	TicketId, TicketLineIndex)
select
	(select next value for sqTicketLine from rdb$database),
	l.Id,
	-l.TotalAmount, l.UnitPrice, -l.TotalCostPrice, l.UnitCostPrice,
	-l.OrderedQuantity, l.DiscountRate, -l.CashDiscount, l.HasBeenPrinted,
	l.ProductId, l.ProductName, l.ProductPrice, 
	l.VatId, l.VatRate, l.SurchargeRate,
	l.SizeId, l.SizeName, l.ColorId, l.ColorName, 
	new.Id, l.TicketLineIndex
from 
	Ticket new 
	inner join Ticket original on
		new.OriginalId = original.Id
	inner join TicketLine l on 
		l.TicketId = original.Id");

				//Copia los pagos
				db.ExecuteNonQuery(@"
insert into TicketPayment(
	TicketId, MethodId, PaidAmount, ChangeAmount, TicketPaymentIndex)
select
	new.Id, tp.MethodId, -tp.PaidAmount, -tp.ChangeAmount, tp.TicketPaymentIndex
from 
	Ticket new 
	inner join Ticket original on new.OriginalId = original.Id
	inner join TicketPayment tp on original.Id = tp.TicketId");

				//Actualiza el Serie.LastNumber de la serie DA una vez creados todos los tickets
				db.ExecuteNonQuery(@"
update Serie 
set LastNumber = coalesce((select max(TicketNumber) from Ticket where OriginalId is not null), 0)
where DocumentType = 3 and Name = 'DA'");

				//Se elimina la columna temporal
				db.RemoveColumn("TicketLine", "OriginalLineId");
				// The DA LastNumber update above takes the maximum TicketNumber among rows whose
				// OriginalId is not null. That covers only this step's copies, because the column
				// was re-added empty at the start of this method. The update also filters on
				// DocumentType 3, so only a DA serie of the refund type is changed.
				db.RemoveColumn("Ticket", "OriginalId");
				// MoveParkedTicketsToDeliveryNotes had already created and dropped its own sqTemp
				// earlier in Up, which is why the create calls in this class do not collide with
				// it.
				db.ExecuteNonQuery(@"drop generator sqTemp");
			}

			/// <summary>
			/// Turns each numbered ticket into an Invoice and links the invoice back through
			/// InvoiceItem. It then copies the ticket's non-zero payments into DocumentPayment.
			/// Last, it freezes the numbered tickets that still have no FrozenDate.
			/// </summary>
			private void MoveTicketsAndRefundsToInvoices(IDBContext db)
			{
				// Type is the DocumentType of the Serie whose Name equals TicketSerie, so a TA
				// ticket gets Type 0 and a DA ticket gets Type 3. The inner join leaves out
				// tickets whose serie has no row. CreationDate, UserId and PosId come from
				// ClosingDate, CollecterUserId and CollecterPosId, which the copy steps filled
				// with invoice or cancel data. Two tickets sharing Profile, TicketSerie and
				// TicketNumber would break the unique key on Invoice and fail the whole insert.
				db.ExecuteNonQuery(@"
insert into Invoice (
	Id,
	Profile, 
	Type, 
	ContentType, Serie, Number, 
	BusinessDay, CreationDate, UserId, PosId,
	Notes, PrintCount, RelatedInvoiceId,
	CustomerId, CustomerCif, CustomerBusinessName, CustomerFiscalName,
	CustomerDiscountRate, ApplySurcharge, CustomerStreet, CustomerCity,
	CustomerZipCode, CustomerRegion,
	Net, Gross, Tax, Surcharge,
	Tax1Net, Tax1Gross, Tax1Tax, Tax1Rate, Tax1Surcharge, Tax1SurchargeRate,
	Tax2Net, Tax2Gross, Tax2Tax, Tax2Rate, Tax2Surcharge, Tax2SurchargeRate,
	Tax3Net, Tax3Gross, Tax3Tax, Tax3Rate, Tax3Surcharge, Tax3SurchargeRate,
	Tax4Net, Tax4Gross, Tax4Tax, Tax4Rate, Tax4Surcharge, Tax4SurchargeRate,
	Tax5Net, Tax5Gross, Tax5Tax, Tax5Rate, Tax5Surcharge, Tax5SurchargeRate,
	Tax6Net, Tax6Gross, Tax6Tax, Tax6Rate, Tax6Surcharge, Tax6SurchargeRate,
	Tax7Net, Tax7Gross, Tax7Tax, Tax7Rate, Tax7Surcharge, Tax7SurchargeRate,
	Tax8Net, Tax8Gross, Tax8Tax, Tax8Rate, Tax8Surcharge, Tax8SurchargeRate,
	Tax9Net, Tax9Gross, Tax9Tax, Tax9Rate, Tax9Surcharge, Tax9SurchargeRate,
	Tax10Net, Tax10Gross, Tax10Tax, Tax10Rate, Tax10Surcharge, Tax10SurchargeRate)
select
	(select next value for sqInvoice from rdb$database),
	t.Profile, s.DocumentType, 0, t.TicketSerie, t.TicketNumber,
	t.BusinessDay, t.ClosingDate, t.CollecterUserId, t.CollecterPosId,
	'', t.PrintCount, null,
	t.CustomerId, t.CustomerCif, t.CustomerBusinessName, t.CustomerFiscalName,
	t.CustomerDiscountRate, t.ApplySurcharge, t.CustomerStreet, t.CustomerCity,
	t.CustomerZipCode, t.CustomerRegion,
	t.Net, Gross, Tax, Surcharge,
	t.Tax1Net, t.Tax1Gross, t.Tax1Tax, t.Tax1Rate, t.Tax1Surcharge, t.Tax1SurchargeRate,
	t.Tax2Net, t.Tax2Gross, t.Tax2Tax, t.Tax2Rate, t.Tax2Surcharge, t.Tax2SurchargeRate,
	t.Tax3Net, t.Tax3Gross, t.Tax3Tax, t.Tax3Rate, t.Tax3Surcharge, t.Tax3SurchargeRate,
	t.Tax4Net, t.Tax4Gross, t.Tax4Tax, t.Tax4Rate, t.Tax4Surcharge, t.Tax4SurchargeRate,
	t.Tax5Net, t.Tax5Gross, t.Tax5Tax, t.Tax5Rate, t.Tax5Surcharge, t.Tax5SurchargeRate,
	t.Tax6Net, t.Tax6Gross, t.Tax6Tax, t.Tax6Rate, t.Tax6Surcharge, t.Tax6SurchargeRate,
	t.Tax7Net, t.Tax7Gross, t.Tax7Tax, t.Tax7Rate, t.Tax7Surcharge, t.Tax7SurchargeRate,
	t.Tax8Net, t.Tax8Gross, t.Tax8Tax, t.Tax8Rate, t.Tax8Surcharge, t.Tax8SurchargeRate,
	t.Tax9Net, t.Tax9Gross, t.Tax9Tax, t.Tax9Rate, t.Tax9Surcharge, t.Tax9SurchargeRate,
	t.Tax10Net, t.Tax10Gross, t.Tax10Tax, t.Tax10Rate, t.Tax10Surcharge, t.Tax10SurchargeRate
from 
	Ticket t inner join Serie s on t.TicketSerie = s.Name
where
	t.TicketNumber is not null");

				// Invoice rows are matched back to tickets by Profile, Serie and Number, which the
				// unique key makes one-to-one. The Invoice table was created empty earlier in Up,
				// so only the rows just inserted take part. ItemType is 'T', and both ItemId and
				// TicketId carry the ticket Id.
				db.ExecuteNonQuery(@"
insert into InvoiceItem (InvoiceId, ItemType, ItemId, TicketId)
select
	i.Id, 'T', t.Id, t.Id
from
	Invoice i
	inner join Ticket t on 
		i.Profile = t.Profile
		and i.Serie = t.TicketSerie
		and i.Number = t.TicketNumber");

				// Payments where both PaidAmount and ChangeAmount are zero are skipped.
				// AddDateToTicketPaymentTable filled Date only for payments that existed at that
				// point. The payments inserted by the copy steps leave Date null, so they take the
				// invoice CreationDate instead.
				db.ExecuteNonQuery(@"
insert into DocumentPayment(Id, MethodId, ""Date"", Amount, ChangeAmount, InvoiceId, ReservationId)
select
	(select next value for sqDocumentPayment from rdb$database),
	tp.MethodId,
	coalesce(tp.""Date"", i.CreationDate),
	tp.PaidAmount,
	tp.ChangeAmount,
	i.Id,
	null
from 
	Invoice i 
	inner join InvoiceItem ii on i.Id = ii.InvoiceId
	inner join Ticket t on ii.TicketId = t.Id
	inner join TicketPayment tp on tp.TicketId = t.Id
where
	tp.PaidAmount <> 0 or tp.ChangeAmount <> 0");

				// The copies already carry a FrozenDate, so this reaches only numbered source
				// tickets still unfrozen. A ticket whose ClosingDate is null stays unfrozen.
				db.ExecuteNonQuery(@"update Ticket set FrozenDate = ClosingDate where FrozenDate is null and TicketNumber is not null");
			}
		}
	}
}
