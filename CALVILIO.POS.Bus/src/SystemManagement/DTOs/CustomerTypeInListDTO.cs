/*
 * Holds a customer type's Id and Name, used as a nested value such as Type and ExistingTypes in
 * the customer edit data. It carries the same value equality and hash as the editing version.
 */
using CALVILIO.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class CustomerTypeInListDTO : IWithIdentity
    {
        public CustomerTypeInListDTO()
        {
            Id = 0;
            Name = string.Empty;
        }
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Does not check for null; it is reached only through Equals(object), which has already
        /// ruled out null and a different type.
        /// </summary>
        protected bool Equals(CustomerTypeInListDTO other)
        {
            return Id == other.Id && string.Equals(Name, other.Name);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            if (obj.GetType() != this.GetType())
                return false;

            return Equals((CustomerTypeInListDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Objects that share Id and Name produce the same hash; Id 3 with Name null hashes
                // to 1191.
                return (Id * 397 ^ (Name != null ? Name.GetHashCode() : 0));
            }
        }
    }
}
