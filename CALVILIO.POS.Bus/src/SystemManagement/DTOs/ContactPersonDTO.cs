using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using System;
using System.Linq;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// A contact person with an address and the warehouses attached to them, with value equality.
    /// </summary>
    public class ContactPersonDTO
    {
        public ContactPersonDTO()
        {
            Id = 0;
            Name = string.Empty;
            Email = string.Empty;
            Telephone = string.Empty;
            Address = new AddressDTO();
            // Array.Empty returns a shared zero-length instance. Assign a new array rather than
            // assuming a private one.
            Warehouses = Array.Empty<WarehouseInListDTO>();
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Telephone { get; set; }
        public AddressDTO Address { get; set; }
        public WarehouseInListDTO[] Warehouses { get; set; }

        /// <summary>
        /// Equals.
        /// </summary>
        /// <param name="other">Other.</param>
        /// <returns>True or false.</returns>
        protected bool Equals(ContactPersonDTO other)
        {
            // The == operator on string compares values. Address goes through the static
            // object.Equals, which handles null on either side.
            return Id == other.Id && Name == other.Name && Email == other.Email && Telephone == other.Telephone && Equals(Address, other.Address)
                && (ReferenceEquals(Warehouses, other.Warehouses) || (Warehouses != null && other.Warehouses != null && Warehouses.SequenceEqual(other.Warehouses)));
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <remarks>
        /// It’s important to override <see cref="Equals(object, object)"/> since that’s what’s going to be
        /// used when (for instance) your entities are stored in a <see cref="List{T}"/>. If we hadn’t overridden
        /// Equals() then a List would only match if given the SAME ContactPersonDTO instance, whereas now it will match
        /// any instance which contains the same values as another.
        /// </remarks>
        ///
        /// <param name="obj">Another object to compare to.</param>
        ///
        /// <returns>
        /// True if <paramref name="obj"/> and this instance are the same type and represent the same value;
        /// otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Checks run in order: null, then same reference, then exact runtime type, then the
            // member comparison.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ContactPersonDTO)obj);
        }

        /// <summary>Returns the hash code for this instance.</summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 can overflow int. The unchecked block makes it wrap instead of
            // throwing.
            unchecked
            {
                // A null member adds 0. For example, Id 1 with a null Name gives 397.
                int hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Email != null ? Email.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Telephone != null ? Telephone.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Address != null ? Address.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ WarehousesHash(Warehouses);
                return hashCode;
            }
        }

        private static int WarehousesHash(WarehouseInListDTO[] warehouses)
        {
            if (warehouses == null) return 0;
            unchecked
            {
                int hash = 0;
                foreach (var warehouse in warehouses)
                    hash = (hash * 397) ^ (warehouse != null ? warehouse.GetHashCode() : 0);
                return hash;
            }
        }
    }
}
