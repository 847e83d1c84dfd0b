/*
 * Holds the editable form of a sales order: serial number, delivery date and address, notes, type,
 * preferred payment method and a ticket that can be replaced. Create rebuilds a draft from an
 * unfrozen SalesOrder by cloning its ticket as open and reopening that clone into a newly created
 * ticket. CreateTakeOutOrderDraft builds one directly from the values it is given. Both pass the
 * draft to the caller's save delegate before returning it.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using DeliveryStatus = CALVILIO.POS.Common.Restaurant.DeliveryStatus;
using Address = CALVILIO.POS.Common.Restaurant.Address;

namespace CALVILIO.POS.Domain.Ordering
{
    public class SalesOrderDraft : IWithIdentity
    {
        private readonly int id;
        private readonly DateTime? deliveryDate;
        private readonly string notes;
        private readonly SerialNumber serialNumber;
        private Ticket ticket;
        private Address deliveryAddress;
        private bool scheduledPreparation;
        private readonly SalesOrderType type;
        private readonly PaymentMethod preferredPaymentMethod;

        private SalesOrderDraft() { }

        public static SalesOrderDraft Create(CreateSalesOrderDraftParams @params)
        {
            // The order may not be frozen and both delegates must be present, since each is called
            // unconditionally below.
            Check.Require(@params.Order != null, "El pedido no puede ser nulo");
            Check.Require(!@params.Order.IsFrozen, "El pedido no puede estar congelado");
            Check.Require(@params.SaveDraft != null, "El delegado para guardar el borrador no puede ser nulo");
            Check.Require(@params.CreateNewTicket != null, "El delegado para crear un nuevo ticket no puede ser nulo");

            var orderToDraft = @params.Order;
            // The draft keeps the ticket from CreateNewTicket, not this clone; the clone is only
            // the source that ReopenTo copies into the new ticket.
            var ticketToReopen = orderToDraft.Ticket.CloneAsOpen(true, true, true);
            var newTicket = @params.CreateNewTicket();
            ticketToReopen.ReopenTo(newTicket);

            var salesOrderDraft = new SalesOrderDraft(orderToDraft.SerialNumber, newTicket, orderToDraft.DeliveryDate, orderToDraft.Notes, orderToDraft.DeliveryAddress,
                orderToDraft.Type, orderToDraft.PreferredPaymentMethod);

            // The scheduled flag is carried over from the order; the other copied values come
            // straight from the order's properties.
            if (@params.Order.ScheduledPreparation) salesOrderDraft.Schedule();

            @params.SaveDraft(salesOrderDraft);

            return salesOrderDraft;
        }

        /// <summary>
        /// Notes are set to an empty string and no preferred payment method is kept; the ticket is
        /// used as given, without a null check.
        /// </summary>
        public static SalesOrderDraft CreateTakeOutOrderDraft(CreateTakeOutOrderDraftParams @params)
        {
            Check.Require(@params.SaveDraft != null, "El delegado para guardar el borrador no puede ser nulo");
            Check.Require(@params.SerialNumber != null, "El número de serie no puede ser nulo");

            var draft = new SalesOrderDraft(@params.SerialNumber, @params.Ticket, @params.DeliveryDate, "", @params.DeliveryAddress, @params.Type, null);
            @params.SaveDraft(draft);

            return draft;
        }

        internal SalesOrderDraft(SerialNumber serialNumber, Ticket ticket, DateTime? deliveryDate, string notes, Address deliveryAddress, SalesOrderType type,
            PaymentMethod preferredPaymentMethod)
        {
            // Id starts at 0 and no member of this type assigns it again.
            id = 0;
            this.serialNumber = serialNumber;
            this.deliveryDate = deliveryDate;
            this.notes = notes;
            this.ticket = ticket;
            this.deliveryAddress = deliveryAddress;
            this.type = type;
            this.preferredPaymentMethod = preferredPaymentMethod;
        }

        public virtual int Id => id;

        public virtual DateTime? DeliveryDate => deliveryDate;

        public virtual string Notes => notes;

        public virtual SerialNumber SerialNumber => serialNumber;

        public virtual Ticket Ticket => ticket;

        public void ChangeTicketTo(Ticket newTicket)
        {
            Check.Require(newTicket != null, "El nuevo ticket no puede ser nulo");
            ticket = newTicket;
        }

        public virtual Address DeliveryAddress => deliveryAddress;

        public virtual SalesOrderType Type => type;

        public virtual bool ScheduledPreparation => scheduledPreparation;

        public virtual PaymentMethod PreferredPaymentMethod => preferredPaymentMethod;


        /// <summary>
        /// Unlike SalesOrder.SchedulePreparation, this sets the flag without requiring a delivery
        /// date, and nothing in this type clears it.
        /// </summary>
        public void Schedule()
        {
            scheduledPreparation = true;
        }

        public void SetDeliveryAddress(Address address)
        {
            deliveryAddress = address;
        }
    }
}
