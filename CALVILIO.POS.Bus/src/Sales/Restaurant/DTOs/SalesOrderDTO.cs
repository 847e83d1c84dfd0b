using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class SalesOrderDTO
    {
        public SalesOrderDTO()
        {
            // AddressSummary is the only string left unset here, so it stays null on a new order.
            Id = 0;
            TicketId = 0;
            UserName = String.Empty;
            CreationDate = DateTime.MinValue;
            // Customer starts as a new object, never null. DeliveryDate and
            // PreferredPaymentMethodId stay null until set.
            Customer = new BuyerCustomerDTO();
            // NetAmount, PrepaidAmount and PendingAmount all start at 0. Nothing here keeps them
            // consistent with each other.
            NetAmount = 0;
            PrepaidAmount = 0;
            PendingAmount = 0;
            Notes = String.Empty;
            DeliveryDate = null;
            IsFrozen = false;
            Serie = string.Empty;
            Number = 0;
            Location = string.Empty;
            SerialNumber = string.Empty;
            // A new order defaults to type Door2Door and delivery status OnWaitingList.
            Type = SalesOrderType.Delivery;
            HasOrderedOrRequestedLines = false;
            DeliveryStatus = DeliveryStatus.New;
            CustomerPhone = string.Empty;
            IsInvoiced = false;
            CustomerEmail = String.Empty;
            PosId = 0;
            PosName = String.Empty;
            DeliveryPerson = String.Empty;
            PreferredPaymentMethodId = null;
            PreferredPaymentMethodName = string.Empty;
            // Guid.Empty marks an order with no ticket global id, and TicketId 0 likewise marks no
            // ticket id.
            TicketGlobalId = Guid.Empty;
            TableCompanions = null;
            CustomerDocumentNumber = string.Empty;
        }

        public int Id { get; set; }

        public int TicketId { get; set; }

        public string UserName { get; set; }

        public BuyerCustomerDTO Customer { get; set; }

        public DateTime CreationDate { get; set; }

        public decimal NetAmount { get; set; }

        public decimal PrepaidAmount { get; set; }

        public decimal PendingAmount { get; set; }

        public string Notes { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public bool IsFrozen { get; set; }

        public string Serie { get; set; }

        public int Number { get; set; }

        public string Location { get; set; }

        public string SerialNumber { get; set; }

        /// <summary>
        /// True if at least on of the ticket's lines has been ordered or requested
        /// </summary>
        public bool HasOrderedOrRequestedLines { get; set; }

        /// <summary>
        /// Delivery status of the sales order
        /// </summary>
        public DeliveryStatus DeliveryStatus { get; set; }

        public string CustomerPhone { get; set; }

        /// <summary>
        /// The type of sales order. Take away or delivery
        /// </summary>
        public SalesOrderType Type { get; set; }

        /// <summary>
        /// True if the sales order will be fiscalized or invoiced when the ticket total is <strong>0</strong>
        /// </summary>
        public bool IsInvoiced { get; set; }

        /// <summary>
        /// Optional email of the sales order
        /// </summary>
        public string CustomerEmail { get; set; }

        /// <summary>
        /// The address string of the sales order
        /// </summary>
        public string AddressSummary { get; set; }

        /// <summary>
        /// The id of the pos where the sales order was created
        /// </summary>
        public int PosId { get; set; }

        /// <summary>
        /// The name of the pos where the sales order was created
        /// </summary>
        public string PosName { get; set; }

        /// <summary>
        /// The name of the delivery worker who delivers the sales order, if it exists
        /// </summary>
        public string DeliveryPerson { get; set; }

        /// <summary>
        /// The id of the preferred payment method to be used in the pos when the cashier is going to collect the sales order. Can be <strong>Null</strong> if the sales order doesn't have a defined preferred payment method
        /// </summary>
        public int? PreferredPaymentMethodId { get; set; }

        /// <summary>
        /// The name of the preferred payment method to be used in the pos when the cashier is going to collect the sales order. Can be <strong>String.Empty</strong> if the sales order doesn't have a defined preferred payment method
        /// </summary>
        public string PreferredPaymentMethodName { get; set; }
        public Guid TicketGlobalId { get; set; }

        public int? TableCompanions { get; set; }

        public string CustomerDocumentNumber { get; set; }

        /// <summary>
        /// Identity is the Id alone, so two orders with the same Id are equal whatever their
        /// amounts, status or customer. New orders all share Id 0 and so compare equal to each
        /// other.
        /// </summary>
        protected bool Equals(SalesOrderDTO other)
        {
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so a derived order never equals a base one.
            if (obj.GetType() != GetType()) return false;
            return Equals((SalesOrderDTO)obj);
        }

        public override int GetHashCode()
        {
            // Uses Id directly as the hash, which matches Equals comparing only Id.
            return Id;
        }
    }
}
