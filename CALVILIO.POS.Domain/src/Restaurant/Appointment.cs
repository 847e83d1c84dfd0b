/*
 * Models a restaurant booking for a customer. The public constructor checks and stores the date,
 * customer, notes and the opening user and point of sale, assigns a fresh GlobalId and starts the
 * status at Pending. Cancel and Close move the booking to Cancelled or Closed and record who ended
 * it and where, while Reopen returns it to Pending and clears that record. Date, customer, notes,
 * guests and location stay editable throughout. Changed and Deleted only raise domain events, so
 * callers must invoke them themselves after the matching edit or removal.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Restaurant {

    public class Appointment : Entity<Appointment> {

        private DateTime date;
        private BuyerCustomer customer;
        private string notes;
        private AppointmentStatus status;
        private readonly User openerUser;
        private User closerUser;
        private readonly PosBase openerPos;
        private PosBase closerPos;
        private int? guests;
        private TicketLocation location;

        /// <summary>
        /// Set once per instance to Guid.NewGuid in the public constructor, so each appointment
        /// created through it carries its own identifier.
        /// </summary>
        internal readonly Guid globalId;

        /// <summary>
        /// Parameterless constructor chained by the public one; used on its own, it leaves every
        /// field at its default.
        /// </summary>
        private Appointment() {}

        public Appointment(DateTime date , BuyerCustomer customer  , User openerUser, PosBase openerPos, string notes):this() {
            Check.Require(customer != null, "customer != null");
            Check.Require(notes != null, "notes != null");
            Check.Require(openerUser != null, "openerUser != null");
            Check.Require(openerPos != null, "El TPV de apertura no puede ser nulo");

            this.date = date;
            this.customer = customer;
            this.notes = notes;
            this.openerUser = openerUser;
            this.openerPos = openerPos;
            this.globalId = Guid.NewGuid();
            this.status = AppointmentStatus.Pending;
        }

        public virtual Guid GlobalId { get { return this.globalId; } }

        /// <summary>
        /// Null means the count is unknown; zero is accepted, and only negative counts fail the
        /// precondition.
        /// </summary>
        public int? Guests
        {
            get { return this.guests; }
            set
            {
                Check.Require(!value.HasValue || value.Value >= 0, "El número de comensales no puede ser negativo");
                this.guests = value;
            }
        }

        public virtual TicketLocation Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        public virtual DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        public virtual BuyerCustomer Customer
        {
            get { return this.customer; }
            set { Check.Require(value != null, "customer != null");this.customer = value; }
        }

        public virtual string Notes
        {
            get { return this.notes; }
            set { Check.Require(value!=null, "customer != null");this.notes = value; }
        }

        public virtual AppointmentStatus Status
        {
            get { return this.status; }
        }

        public User OpenerUser { get { return this.openerUser;} }
        public User CloserUser { get { return this.closerUser;} }
        public PosBase OpenerPos { get { return this.openerPos;} }
        public PosBase CloserPos { get { return this.closerPos;} }

        /// <summary>
        /// Neither Cancel nor Close checks the current status, so calling one after the other, or
        /// the same one twice, overwrites the status and the recorded closer user and point of
        /// sale.
        /// </summary>
        public virtual void Cancel(User closerUser, PosBase closerPos) {
            Check.Require(closerUser != null, "closerUser != null");
            Check.Require(closerPos != null, "closerPos  != null");

            this.status = AppointmentStatus.Cancelled;
            this.closerPos = closerPos;
            this.closerUser = closerUser;
        }

        public virtual void Close(User closerUser, PosBase closerPos) {
            Check.Require(closerUser != null, "closerUser != null");
            Check.Require(closerPos != null, "closerPos  != null");

            this.status = AppointmentStatus.Closed  ;
            this.closerPos = closerPos;
            this.closerUser = closerUser;
        }

        /// <summary>
        /// Clearing the closer user and point of sale keeps them null whenever the status is
        /// Pending, matching a freshly constructed appointment.
        /// </summary>
        public virtual void Reopen()
        {
            this.status = AppointmentStatus.Pending;
            this.closerPos = null;
            this.closerUser = null;
        }

        /// <summary>
        /// Raising is explicit: the property setters and status methods raise nothing, so handlers
        /// see a change only when this is called.
        /// </summary>
        public void Changed() {
            DomainEvents.Raise(new AppointmentChangedEvent(this));
        }

        public void Deleted() {
            DomainEvents.Raise(new AppointmentDeletedEvent(this));
        }

        public override string ToString()
        {
            // Formats Id plus the date as day/month/year and 24-hour time; reading
            // customer.FiscalName relies on the customer being set, which the public constructor
            // and the Customer setter both require.
            return String.Format("Cita/{0}: Fecha {1:dd/MM/yyyy HH:mm} Cliente {2}", this.Id, this.date, this.customer.FiscalName);

        }
    }
}
