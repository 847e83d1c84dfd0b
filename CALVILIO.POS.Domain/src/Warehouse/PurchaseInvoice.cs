/*
 * Represents a supplier invoice made up of incoming delivery notes, with the payments made against
 * it. SetDeliveryNotes validates the notes as a group, detaches the previous ones and links each
 * new note back to this invoice. Amount is rebuilt on every read from the notes' amounts, the
 * supplier's surcharge flag and the tax adjustment. Payments are validated against that net
 * amount, and the pending balance drives IsPaid and Status. Account needs a fully paid invoice,
 * and Account, UndoAccount and Updated each raise a domain event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class PurchaseInvoice : Entity<PurchaseInvoice>, ICanHaveAttachment, IProcessableDocument
    {
        #region Fields 

        private DateTime date;
        private DateTime receptionDate;
        private string supplierDocumentNumber;
        private readonly ISet<IncomingDeliveryNote> deliveryNotes;
        private readonly ISet<PurchaseInvoicePayment> payments;
        private bool accounted;
        private DateTime? processedDate;
        private readonly SerialNumber serialNumber;
        private readonly TaxAdjustment taxAdjustment;

        #endregion

        #region Building

        public PurchaseInvoice()
        {
            date = SystemTime.Today.Invoke().Date;
            receptionDate = date;

            supplierDocumentNumber = string.Empty;
            payments = new HashSet<PurchaseInvoicePayment>();
            deliveryNotes = new HashSet<IncomingDeliveryNote>();
            accounted = false;
            serialNumber = null;
            processedDate = null;

            taxAdjustment = new TaxAdjustment(5);
        }

        public PurchaseInvoice(SerialNumber serialNumber, DateTime date, string supplierDocumentNumber)
            : this()
        {
            // Only the serial number is validated here; the supplier document number is stored as
            // given, without the trimming the property setter applies.
            Check.Require(serialNumber != null, "El número de serie no puede ser nulo");
           
            this.date = date.Date;
            receptionDate = date.Date;
            this.supplierDocumentNumber = supplierDocumentNumber;

            this.serialNumber = serialNumber;
        }

        #endregion

        #region Properties

        public DateTime Date
        {
            get { return date; }
            set { date = value.Date; }
        }

        public DateTime ReceptionDate
        {
            get { return receptionDate; }
            set
            {
                // The check compares full DateTime values against the day-truncated issue date, so
                // a reception later on the same day passes: date 10 March 00:00 and value 10 March
                // 15:30 is accepted, while 9 March 23:00 is rejected.
                Check.Require(value >= date, "La fecha de recepción no puede ser anterior a la fecha de emisión");
                receptionDate = value;
            }
        }

        public string SupplierDocumentNumber
        {
            get { return supplierDocumentNumber; }
            set 
            {
                Check.Require(value != null, "SupplierDocumentNumber no puede ser null");
                supplierDocumentNumber = value.Trim(); 
            }
        }

        public TaxAdjustment TaxAdjustment
        {
            get
            {
                return taxAdjustment;
            }
        }

        public void SetTaxAdjustment(TaxDelta[] deltas)
        {
            // VAT ids are collected from every line of every attached note, and deltas for any
            // other VAT id are dropped. Example: notes using VAT ids 1 and 2, with deltas for 1
            // and 3, keep only the delta for 1.
            var currentVatIds = DeliveryNotes.SelectMany(x => x.Lines.Select(l => l.Product.VatId)).Distinct();
            this.taxAdjustment.Set(deltas.Where(x => currentVatIds.Contains(x.VatId)));
        }

        public SerialNumber SerialNumber
        {
            get { return serialNumber; }
        }

        public SupplierDetails Supplier
        {
            get
            {
                // Single throws if the notes carry more than one distinct supplier;
                // SetDeliveryNotes prevents that by requiring a single supplier group.
                return deliveryNotes.Count == 0 ? SupplierDetails.Null
                    : deliveryNotes.Select(x => x.Supplier).Distinct().Single();
            }
        }

        public IEnumerable<Warehouse> Warehouses
        {
            get
            {
                // There is one entry per note, so notes that share a warehouse yield the same
                // warehouse more than once.
                return deliveryNotes.Select(x => x.Warehouse).ToArray();
            }
        }

        public IEnumerable<IncomingDeliveryNote> DeliveryNotes
        {
            get { return deliveryNotes.ToArray(); }
        }

        public IEnumerable<PurchaseInvoicePayment> Payments
        {
            get { return payments.ToArray(); }
        }

        public AbstractAmount Amount
        {
            get
            {
                return new CompositeAmount(deliveryNotes.Select(x => x.Amount), Supplier.ApplySurcharge, false, taxAdjustment);
            }
        }

        public bool Accounted
        {
            get { return accounted; }
        }

        public PurchaseInvoiceStatus Status
        {
            get
            {
                // Being accounted takes precedence over the payment state. Account only succeeds
                // when IsPaid holds.
                if (Accounted) return PurchaseInvoiceStatus.Accounted;
                if (!IsPaid) return PurchaseInvoiceStatus.Unpaid;
                return PurchaseInvoiceStatus.Paid;
            }
        }

        public DateTime? ProcessedDate
        {
            get { return processedDate; }
        }

        #endregion

        #region Methods

        public void Process(DateTime processedDate)
        {
            // Only the first call records a date, and later calls are ignored until UndoProcess
            // clears it.
            if (!this.processedDate.HasValue) this.processedDate = processedDate;
        }

        public void UndoProcess()
        {
            processedDate = null;
        }

        public void SetDeliveryNotes(params IncomingDeliveryNote[] notes)
        {
            SetDeliveryNotes(notes.AsEnumerable());
        }

        private void SetDeliveryNotes(IEnumerable<IncomingDeliveryNote> notes)
        {
            // Each check is skipped for an empty sequence, so calling with no notes simply
            // detaches all current notes. Grouping by Supplier relies on SupplierDetails equality.
            Check.Require(!notes.Any() || notes.GroupBy(x => x.Supplier).Count() == 1, "No se pueden facturar albaranes de distintos proveedores o con distinto tipo de recargo de equivalencia");
            Check.Require(!notes.Any() || AllWarehousesHasSameFiscalInfo(notes), "No se pueden facturar albaranes de almacenes con distinta información fiscal");
            Check.Require(!notes.Any() || AllWarehousesHasSamePurchaseInvoiceSerie(notes), "No se pueden facturar albaranes de almacenes con distinta series de facturación");
            // Notes already in Invoiced status are accepted, which lets the notes currently on
            // this invoice be passed in again.
            Check.Require(!notes.Any() || notes.All(x => x.Status == IncomingDeliveryNoteStatus.Confirmed || x.Status == IncomingDeliveryNoteStatus.Invoiced), "No se pueden facturar albaranes que no tengan estado confirmado.");
            // Old notes are detached before new ones are attached. A note present in both sets
            // therefore gets RemoveInvoice and then InvoicedIn, and ends up linked to this
            // invoice.
            var noLongerUsed = deliveryNotes.ToList();
            deliveryNotes.Clear();

            noLongerUsed.ForEach(x => x.RemoveInvoice());

            var newNotes = notes.ToList();

            deliveryNotes.AddAll(newNotes);
            newNotes.ForEach(x => x.InvoicedIn(this));
        }
        
        public void SetPayments(params PurchaseInvoicePayment[] payments)
        {
            SetPayments(payments.AsEnumerable());
        }

        public void SetPayments(IEnumerable<PurchaseInvoicePayment> payments)
        {
            // The sign of the net amount decides the direction of the check. Example: with net
            // 100, payments of 60 and 50 (total 110) fail. With net -50, payments of -30 and -30
            // (total -60) fail because -60 < -50.
            var newTotal = payments.Sum(x => x.Amount);
            if (Amount.Net >= 0)
                Check.Require(newTotal <= Amount.Net, "No se puede pagar más del total de la factura");
            else 
                Check.Require(newTotal >= Amount.Net, "No se puede devolver más del total de una factura de devolución");            

            this.payments.Clear();
            // The incoming sequence is enumerated again here, after the Clear.
            this.payments.AddAll(payments.ToArray());
        }

        public void AddPayments(IEnumerable<PurchaseInvoicePayment> payments)
        {
            // Payments returns a copy of the set, so this concatenation still yields the earlier
            // payments after SetPayments clears the set.
            SetPayments(Payments.Concat(payments));
        }

        public decimal PaidAmount
        {
            get { return payments.Sum(x => x.Amount); }
        }

        public decimal PendingAmount
        {
            // The net amount is recomputed from the current notes. Example: net 100 with 60 paid
            // gives 40 pending.
            get { return Amount.Net - PaidAmount; }
        }

        public bool IsPaid
        {
            // Exact equality is required, so even a tiny remaining balance keeps the invoice
            // unpaid and blocks Account.
            get { return PendingAmount == 0; }
        }
        
        public void Deleted()
        {
            // Same detaching step as SetDeliveryNotes, but without attaching any replacement
            // notes.
            var noLongerUsed = deliveryNotes.ToList();
            deliveryNotes.Clear();
            noLongerUsed.ForEach(x => x.RemoveInvoice());            
        }

        public static bool AllWarehousesHasSameFiscalInfo(IEnumerable<IncomingDeliveryNote> notes)
        {
            return WarehouseFiscalInfo.AreCompatible(notes.Select(x => x.Warehouse.FiscalInfo));
        }

        public static bool AllWarehousesHasSamePurchaseInvoiceSerie(IEnumerable<IncomingDeliveryNote> notes)
        {
            // Series are compared by Id, and zero or one distinct Id passes.
            return notes.Select(x => x.Warehouse.PurchaseInvoiceSerie).GroupBy(x => x.Id).Count() <= 1;
        }
        
        public void Account()
        {
            // The invoice must not already be accounted and must be fully paid. The flag is set
            // before the event is raised.
            Check.Require(!accounted, "La factura no debe estar contabilizada.");
            Check.Require(IsPaid, "Para contabilizar una factura debe de estar totalmente pagada.");
            accounted = true;
            DomainEvents.Raise(new PurchaseInvoiceAccountedEvent(this));
        }

        public void UndoAccount()
        {
            // The invoice must currently be accounted. The flag is cleared before the event is
            // raised.
            Check.Require(accounted, "La factura debe estar contabilizada.");
            accounted = false;
            DomainEvents.Raise(new PurchaseInvoiceAccountUndoneEvent(this));
        }

        public void Updated()
        {
            DomainEvents.Raise(new PurchaseInvoiceUpdatedEvent(this));
        }

        public override string ToString()
        {
            return string.Format("Factura de Compra/{0}: {1}", Id, supplierDocumentNumber);
        }

        #endregion

    }
}
