/*
 * Describes a sale center location by its id and three names. It uses value equality over all four
 * fields and a matching hash, so two separately built instances with the same content compare
 * equal.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class DefaultLocationDTO
    {
        public DefaultLocationDTO()
        {
            SaleCenterId = 0;
            SaleCenterName = "";
            SaleLocationName = "";
            SaleCenterFullName = "";
        }

        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public string SaleLocationName { get; set; }
        public string SaleCenterFullName { get; set; }

        public bool Equals(DefaultLocationDTO other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // The two-argument Equals here is the static object.Equals, which treats two nulls as
            // equal and otherwise applies string value comparison.
            return other.SaleCenterId == SaleCenterId
                    && Equals(other.SaleCenterName, SaleCenterName)
                    && Equals(other.SaleLocationName, SaleLocationName)
                    && Equals(other.SaleCenterFullName, SaleCenterFullName);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Only an exact DefaultLocationDTO qualifies; derived types never compare equal.
            if (obj.GetType() != typeof(DefaultLocationDTO))
                return false;

            return Equals((DefaultLocationDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running hash by 397 and XORs in the next field, with
                // null strings adding 0. For SaleCenterId 1 and all three names null, the result
                // is 397 cubed, 62570773.
                var hashCode = SaleCenterId;
                hashCode = (hashCode * 397) ^ (SaleCenterName != null ? SaleCenterName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SaleLocationName != null ? SaleLocationName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (SaleCenterFullName != null ? SaleCenterFullName.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
