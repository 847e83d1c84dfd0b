/*
 * Collects everything needed to create a sales order. The constructor takes the fixed data:
 * terminal, user, business day, payments, prepayment, delivery address, type and the serial number
 * source. Optional settings are applied afterwards through chained setters that return the same
 * instance. The constructor gives every optional setting a neutral default, so a caller only sets
 * what differs, and the save and external-info delegates start as no-ops. Serial numbers are drawn
 * through a delegate only when GetNextSerialNumber is called.
 */
using System;
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Ordering
{
    public class CreateSalesOrderParams
    {
        /// <summary>
        /// Fields not marked readonly are the optional settings that the chained setters change
        /// after construction.
        /// </summary>
        private DateTime? deliveryDate;
        private bool printHasBeenRequested;
        private readonly User user;
        private readonly PosBase originPos;
        private string notes;
        private readonly IEnumerable<CollectAmount> payments;
        private readonly decimal prepayAmount;
        private Action<SalesOrder> saveSalesOrder;
        private readonly Func<SerialNumber> getNextSerialNumber;
        private DateTime creationDate;
        private readonly DateTime businessDay;
        private readonly Address deliveryAddress;
        private bool scheduled;
        private readonly SalesOrderType type;
        private PaymentMethod preferredPaymentMethod;
        private Action<SalesOrder> submitToDocumenExternalInfoService;
        private string customerDocumentNumber;
        private PurchaseOrder relatedPurchaseOrder;

        /// <summary>
        /// Only the terminal, user and address are checked; the serial number delegate and the
        /// payments are stored as given.
        /// </summary>
        public CreateSalesOrderParams(Func<SerialNumber> getNextSerialNumber, DateTime businessDay, PosBase originPos, User user, IEnumerable<CollectAmount> payments, decimal prepayAmount, Address deliveryAddress, SalesOrderType type)
        {
            Check.Require(originPos != null, "El TPV de origen no puede ser nulo");
            Check.Require(user != null, "El usuario no puede ser nulo");
            Check.Require(deliveryAddress != null, "La dirección de entrega no puede ser nula");

            this.businessDay = businessDay;
            this.getNextSerialNumber = getNextSerialNumber;
            this.originPos = originPos;
            this.user = user;
            this.payments = payments;
            this.prepayAmount = prepayAmount;
            this.deliveryAddress = deliveryAddress;
            this.type = type;

            deliveryDate = null;
            preferredPaymentMethod = null;
            printHasBeenRequested = false;
            notes = "";
            // With these no-op defaults, invoking SaveSalesOrder or
            // SubmitToDocumenExternalInfoService does nothing until a real delegate is attached.
            saveSalesOrder = x => { };
            scheduled = false;
            submitToDocumenExternalInfoService = _ => { };
            // Taken when this object is built, not when the order is saved; ForceCreationDate
            // replaces it.
            creationDate = SystemTime.NowTruncToSeconds();
            customerDocumentNumber = string.Empty;
            relatedPurchaseOrder = null;
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        public DateTime? DeliveryDate
        {
            get { return deliveryDate; }
        }

        public Address DeliveryAddress
        {
            get { return deliveryAddress; }
        }

        public SalesOrderType Type
        {
            get { return type; }
        }

        public PaymentMethod PreferredPaymentMethod
        {
            get { return preferredPaymentMethod; }
        }

        public decimal PrepayAmount
        {
            get { return prepayAmount; }
        }

        public User User
        {
            get { return user; }
        }

        /// <summary>
        /// Invokes the stored delegate on every call and caches nothing.
        /// </summary>
        public SerialNumber GetNextSerialNumber()
        {
            return getNextSerialNumber();
        }

        public PosBase OriginPos
        {
            get { return originPos; }
        }

        public string Notes
        {
            get { return notes; }
        }

        public bool Scheduled
        {
            get { return scheduled; }
        }

        public DateTime CreationDate
        {
            get { return creationDate; }
        }

        public Action<SalesOrder> SaveSalesOrder
        {
            get { return saveSalesOrder; }
        }

        /// <summary>
        /// Reflects the flag set by RequestPrint and stays false unless a print was requested.
        /// </summary>
        public bool ShouldBePrinted
        {
            get { return printHasBeenRequested; }
        }

        /// <summary>
        /// Returns the very sequence passed to the constructor; it is neither copied nor enumerated
        /// here.
        /// </summary>
        public IEnumerable<CollectAmount> CollectedAmounts
        {
            get { return payments; }
        }

        public Action<SalesOrder> SubmitToDocumenExternalInfoService
        {
            get { return submitToDocumenExternalInfoService; }
        }

        public string CustomerDocumentNumber
        {
            get { return customerDocumentNumber; }
        }

        public PurchaseOrder RelatedPurchaseOrder
        {
            get { return relatedPurchaseOrder; }
        }

        /// <summary>
        /// Accepts null, which leaves no preferred method, as in the default.
        /// </summary>
        public CreateSalesOrderParams PreferPaymentMethod(PaymentMethod method)
        {
            preferredPaymentMethod = method;
            return this;
        }

        public CreateSalesOrderParams ForceCreationDate(DateTime creationDate)
        {
            this.creationDate = creationDate;
            return this;
        }

        public CreateSalesOrderParams RequestPrint(bool requestPrint)
        {
            printHasBeenRequested = requestPrint;
            return this;
        }

        /// <summary>
        /// Replaces the no-op default set by the constructor.
        /// </summary>
        public CreateSalesOrderParams SaveUsing(Action<SalesOrder> save)
        {
            saveSalesOrder = save;
            return this;
        }

        /// <summary>
        /// Null is rejected, so the no-op default can only be replaced by a real delegate.
        /// </summary>
        public CreateSalesOrderParams SubmitToDocumenExternalInfoServiceUsing(Action<SalesOrder> submitToDocumenExternalInfoService)
        {
            Check.Require(submitToDocumenExternalInfoService != null, "El delegado para enviar a servicios externos no puede ser nulo");
            this.submitToDocumenExternalInfoService = submitToDocumenExternalInfoService;
            return this;
        }

        /// <summary>
        /// Passing null clears a previously set delivery date.
        /// </summary>
        public CreateSalesOrderParams SetDeliveryDate(DateTime? date)
        {
            deliveryDate = date;
            return this;
        }

        /// <summary>
        /// Null is rejected; use an empty string, which is also the default, for no notes.
        /// </summary>
        public CreateSalesOrderParams SetNotes(string notes)
        {
            Check.Require(notes != null, "Las notas no pueden ser nulas");
            this.notes = notes;
            return this;
        }

        public CreateSalesOrderParams SetScheduled(bool scheduled)
        {
            this.scheduled = scheduled;
            return this;
        }

        /// <summary>
        /// Null is rejected; the default is an empty string.
        /// </summary>
        public CreateSalesOrderParams SetCustomerDocumentNumber(string customerDocumentNumber)
        {
            Check.Require(customerDocumentNumber != null, "El número del documento no puede ser null");
            this.customerDocumentNumber = customerDocumentNumber;
            return this;
        }
    }
}
