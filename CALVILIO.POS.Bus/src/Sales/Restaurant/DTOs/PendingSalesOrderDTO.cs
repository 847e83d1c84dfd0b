/*
 * Carries one pending sales order over the protobuf bus: who created it, the customer, the net,
 * prepaid and pending amounts, notes, an optional delivery date and a frozen flag. Two instances
 * are equal, and hash alike, when their Ids match.
 */
using System;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    [ProtoContract]
    public class PendingSalesOrderDTO
    {
        /// <summary>
        /// Every member gets a value here, so a new instance never has a null customer or strings,
        /// and the amounts start at zero.
        /// </summary>
        public PendingSalesOrderDTO()
        {
            Id = 0;
            TicketId = 0;
            UserName = string.Empty;
            CreationDate = DateTime.MinValue;
            Customer = new BuyerCustomerDTO();
            NetAmount = 0.0m;
            PrepaidAmount = 0.0m;
            PendingAmount = 0.0m;
            Notes = "";
            // Null means no delivery date has been set; an unset date is not turned into
            // DateTime.MinValue.
            DeliveryDate = null;
            IsFrozen = false;
        }

        /// <summary>
        /// The ProtoMember numbers are the wire tags. Renumbering one breaks messages exchanged
        /// with peers built on the old numbers.
        /// </summary>
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public int TicketId { get; set; }

        [ProtoMember(3)]
        public string UserName { get; set; }

        [ProtoMember(4)]
        public BuyerCustomerDTO Customer { get; set; }

        [ProtoMember(5)]
        public DateTime CreationDate { get; set; }

        [ProtoMember(6)]
        public decimal NetAmount { get; set; }

        [ProtoMember(7)]
        public decimal PrepaidAmount { get; set; }

        [ProtoMember(8)]
        public decimal PendingAmount { get; set; }

        [ProtoMember(9)]
        public string Notes { get; set; }

        [ProtoMember(10)]
        public DateTime? DeliveryDate { get; set; }

        [ProtoMember(11)]
        public bool IsFrozen { get; set; }

        /// <summary>
        /// Compares only Id, ignoring amounts, customer and notes. For example, two instances with
        /// Id 5 and different PendingAmount values are equal.
        /// </summary>
        protected bool Equals(PendingSalesOrderDTO other)
        {
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so a derived-class instance never equals a
            // base instance even with a matching Id.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PendingSalesOrderDTO)obj);
        }

        public override int GetHashCode()
        {
            // Returns Id itself, which keeps hashing consistent with the Id-only equality. Every
            // instance left at Id 0 shares one hash value.
            return Id;
        }
    }
}
