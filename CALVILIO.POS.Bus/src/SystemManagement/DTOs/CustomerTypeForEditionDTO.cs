/*
 * Holds a customer type's Id and Name for editing, with value equality over both fields and a hash
 * that combines them.
 */
using CALVILIO.Common;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class CustomerTypeForEditionDTO : IWithIdentity
    {
        public CustomerTypeForEditionDTO()
        {
            Id = 0;
            Name = string.Empty;
        }
        public int Id { get; set; }
        public string Name { get; set; }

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

            // Requires both objects to have the same runtime type, then compares Id and Name
            // ordinally; a null Name equals only another null Name.
            if (obj.GetType() != this.GetType())
                return false;

            var other = (CustomerTypeForEditionDTO)obj;
            return Id == other.Id && string.Equals(Name, other.Name);
        }

        public override int GetHashCode()
        {
            // unchecked lets Id * 397 wrap instead of throwing even under checked arithmetic; for
            // example, Id 2 with Name null gives 794 ^ 0 = 794.
            unchecked
            {
                return (Id * 397 ^ (Name != null ? Name.GetHashCode() : 0));
            }
        }
    }
}
