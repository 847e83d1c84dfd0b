/*
 * A POS row for listing whose identity is its Id alone: equality and hashing ignore name, type,
 * group and workplace, so rows with the same Id count as equal.
 */
using System.Diagnostics.CodeAnalysis;
using CALVILIO.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PosInListDTO : IWithIdentity
    {
        public PosInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            Type = PosType.POS;
            Group = string.Empty;
            Workplace = string.Empty;
            GroupId = 0;
            WorkplaceId = 0;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public PosType Type { get; set; }
        public string Group { get; set; }
        public string Workplace { get; set; }
        public int GroupId { get; set; }
        public int WorkplaceId { get; set; }

        /// <summary>
        /// Typed overload reached from Equals(object) after its type check; called directly, it
        /// compares Id without checking the runtime type of other.
        /// </summary>
        public bool Equals(PosInListDTO? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return other.Id == Id;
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

            // Compares against typeof(PosInListDTO) rather than GetType(), so an instance of a
            // derived type passed as obj never equals through this override.
            if (obj.GetType() != typeof(PosInListDTO))
            {
                return false;
            }

            return Equals((PosInListDTO) obj);
        }

        public override int GetHashCode()
        {
            // Returning Id keeps the hash consistent with Id-only equality; distinct Ids give
            // distinct hashes.
            return Id;
        }
    }
}
