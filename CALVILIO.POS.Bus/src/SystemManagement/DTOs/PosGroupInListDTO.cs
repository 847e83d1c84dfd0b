/*
 * A POS group row giving id, name, workplace name and workplace id, with value equality and a
 * matching hash across all four properties.
 */
using CALVILIO.Common;
using System.Diagnostics.CodeAnalysis;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PosGroupInListDTO : IWithIdentity
    {
        public PosGroupInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            Workplace = string.Empty;
            WorkplaceId = 0;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public string Workplace { get; set; }

        public int WorkplaceId { get; set; }

        /// <summary>
        /// Both the workplace name and the workplace id must match; string.Equals is ordinal and
        /// accepts two nulls.
        /// </summary>
        protected bool Equals(PosGroupInListDTO other)
        {
            return Id == other.Id && string.Equals(Name, other.Name) && string.Equals(Workplace, other.Workplace) && WorkplaceId == other.WorkplaceId;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((PosGroupInListDTO)obj);
        }

        public override int GetHashCode()
        {
            // Uses the same 397 multiply-and-XOR scheme; int.GetHashCode returns the value itself,
            // so Id 2, null strings and WorkplaceId 5 give 125141546 ^ 5 = 125141551.
            return (((Id * 397 ^ (Name != null ? Name.GetHashCode() : 0)) * 397 ^ (Workplace != null ? Workplace.GetHashCode() : 0)) * 397 ^ WorkplaceId.GetHashCode());
        }
    }
}
