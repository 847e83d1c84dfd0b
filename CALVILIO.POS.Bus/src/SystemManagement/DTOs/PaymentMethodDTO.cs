/*
 * Payment method settings sent over the bus, with flags for cash, overpayment, giving change,
 * balance inclusion, cash drawer opening and extra information. Equality and hashing both use only
 * Id, so instances with the same Id count as one method whatever their other fields.
 */
using ProtoBuf;

using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class PaymentMethodDTO : IWithIdentity
    {
        public PaymentMethodDTO()
        {
            Id = 0;
            Name = string.Empty;
            IsCash = false;
            AllowOverPaid = false;
            GiveChange = false;
            IncludeInBalance = false;
            OpenCashDrawer = false;
            AllowExtraInformation = false;
        }

        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public bool IsCash { get; set; }

        [ProtoMember(4)]
        public bool AllowOverPaid { get; set; }

        [ProtoMember(5)]
        public bool GiveChange { get; set; }

        [ProtoMember(6)]
        public bool IncludeInBalance { get; set; }

        [ProtoMember(7)]
        public bool OpenCashDrawer { get; set; }

        [ProtoMember(8)]
        public bool AllowExtraInformation { get; set; }

        public bool Equals(PaymentMethodDTO other)
        {
            // Null never matches and the same reference always does. Otherwise only the ids are
            // compared, so Id 3 named Cash equals Id 3 named Card.
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return other.Id == Id;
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
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // PaymentMethodDTO, even with the same Id.
            if (obj.GetType() != typeof (PaymentMethodDTO))
            {
                return false;
            }
            return Equals((PaymentMethodDTO) obj);
        }

        public override int GetHashCode()
        {
            // Returns Id itself, which keeps equal objects on equal hashes. New instances still at
            // Id 0 hash and compare alike.
            return Id;
        }

    }
};
