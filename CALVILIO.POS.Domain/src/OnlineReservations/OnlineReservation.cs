/*
 * Models a reservation, made online or as a walk-in, tied to the ticket that serves it. Create
 * stores the offer's code, adds the offer to the ticket unless it is already there, and records
 * any prepaid amount as a payment on that ticket built with the reservation code. ChangeTicket
 * later moves that payment and offer to another ticket, finding them again through the reservation
 * code and the stored offer code. The notification flags start false and are only ever set to
 * true.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.OnlineReservations
{
    public class OnlineReservation : Entity<OnlineReservation>
    {
        /// <summary>
        /// Customer text that marks a walk-in. IsWalkIn compares against it, so any reservation
        /// created with this exact customer counts as a walk-in.
        /// </summary>
        public const string WALK_IN_CUSTOMER = "WALK IN";

        public static OnlineReservation Create(string code, string customer, string notes, DateTime startTime, DateTime endTime, Maybe<Offer> offer, decimal prepaidAmount, Maybe<PaymentMethod> paymentMethod, Ticket ticket)
        {
            // Without an offer the stored code is empty, and ChangeTicket then moves only offers
            // whose code is empty.
            var appliedOfferCode = offer.Convert(x => x.Code).GetValueOr(string.Empty);

            var isOfferAlreadyApplied = offer.Convert(x => ticket.Offers.Contains(x)).GetValueOr(false);
            if (!isOfferAlreadyApplied)
            {
                offer.Apply(o => ticket.SetOffers(ticket.Offers.ToList().Concat(o.AsArray())));
            }

            var reservation = new OnlineReservation(code, customer, notes, startTime, endTime, ticket, appliedOfferCode);

            // When this throws, the offer has already been added to the ticket. Any non-zero
            // amount, negative included, needs a payment method; a zero amount needs none.
            if (prepaidAmount != 0m && !paymentMethod.HasValue)
            {
                throw new DomainException("No se ha indicado ninguna forma de pago para introducir los pagos previos de reservas");
            }

            if (prepaidAmount != 0m)
            {
                paymentMethod.Apply(method => AddPaymentToTicket(code, method, prepaidAmount, ticket));
            }

            return reservation;
        }

        private static void AddPaymentToTicket(string code, PaymentMethod method, decimal prepaidAmount, Ticket ticket)
        {
            // The reservation code is passed into the collection; GetAssociatedPayment later looks
            // the payment up by comparing payments' ExtraInformation with that code.
            var collection = new CollectAmount(ticket.OpenerPos, method, prepaidAmount, 0m, code, null);
            var builder = new PaymentsBuilder(SystemTime.Now(), prepaidAmount, collection.AsArray());
            ticket.AddPayments(ticket.OpenerPos, builder.Build());
        }

        public static OnlineReservation WalkIn(string code, Ticket ticket)
        {
            // A walk-in has no notes and no offer, and its start and end are both the ticket's
            // creation date.
            return new OnlineReservation(code, WALK_IN_CUSTOMER, string.Empty, ticket.CreationDate.Value, ticket.CreationDate.Value, ticket, string.Empty);
        }

        protected OnlineReservation()
        {
        }

        private OnlineReservation(string code, string customer, string notes, DateTime startTime, DateTime endTime, Ticket ticket, string appliedOfferCode)
        {
            this.code = code;
            this.customer = customer;
            this.notes = notes;
            this.startTime = startTime;
            this.endTime = endTime;
            this.ticket = ticket;
            this.appliedOfferCode = appliedOfferCode;
            creationNotified = false;
            closeNotified = false;
        }

        private readonly string code;
        private readonly string customer;
        private readonly string notes;
        private readonly DateTime startTime;
        private readonly DateTime endTime;
        private readonly string appliedOfferCode;
        private Ticket ticket;
        private bool creationNotified;
        private bool closeNotified;

        public virtual string Code
        {
            get { return code; }
        }

        public virtual string AppliedOfferCode
        {
            get { return appliedOfferCode; }
        }

        public virtual Ticket Ticket
        {
            get { return ticket; }
        }

        public virtual string Customer
        {
            get { return customer; }
        }

        public virtual string Notes
        {
            get { return notes; }
        }

        public virtual DateTime StartTime
        {
            get { return startTime; }
        }

        public virtual DateTime EndTime
        {
            get { return endTime; }
        }

        public virtual bool CreationNotified
        {
            get { return creationNotified; }
        }

        public virtual bool CloseNotified
        {
            get { return closeNotified; }
        }

        public virtual bool IsWalkIn
        {
            get { return customer == WALK_IN_CUSTOMER; }
        }

        public virtual void NotifyCreation()
        {
            creationNotified = true;
        }

        public virtual void NotifyClose()
        {
            closeNotified = true;
        }

        public virtual void ChangeTicket(Ticket newTicket)
        {
            // This must run before the ticket field is replaced, since the lookup reads the
            // current ticket. The payment is always removed from the old ticket, but added to the
            // new one only if that ticket has no payment matching the code yet.
            GetAssociatedPayment().Apply(payment =>
                                         {
                                             ticket.RemovePayment(payment);
                                             if (!GetAssociatedPayment(newTicket).HasValue)
                                             {
                                                 AddPaymentToTicket(Code, payment.Method, payment.PaidAmount, newTicket);
                                             }
                                         });

            // Moves the offer with the stored code. Every offer with that code is removed from the
            // old ticket, and the matched offer is added to the new ticket unless it already holds
            // it.
            ticket.Offers.FirstOrDefault(o => o.Code == AppliedOfferCode)
                  .ToMaybe()
                  .Apply(o =>
                         {
                             ticket.SetOffers(ticket.Offers.Where(to => to.Code != o.Code));

                             if (!newTicket.Offers.Contains(o))
                             {
                                 newTicket.SetOffers(newTicket.Offers.Concat(o.AsList()));
                             }
                         });

            ticket = newTicket;
        }

        public override string ToString()
        {
            return String.Format("Reserva Online/{0}: {1}", Id, Code);
        }

        public virtual Maybe<DocumentPayment> GetAssociatedPayment()
        {
            return GetAssociatedPayment(ticket);
        }

        private Maybe<DocumentPayment> GetAssociatedPayment(Ticket someTicket)
        {
            // Takes the first payment whose extra information equals the reservation code after
            // trimming both and ignoring case, so " abc12 " matches "ABC12".
            return someTicket.Payments
                .FirstOrDefault(p => string.Equals(p.ExtraInformation.Trim(), code.Trim(), StringComparison.InvariantCultureIgnoreCase))
                .ToMaybe();
        }
    }
}
