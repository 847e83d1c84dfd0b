/*
 * Immutable value naming a sale center by id and name together with a sale location name; two
 * instances are equal when all three match.
 */
using System;

namespace CALVILIO.POS.Domain.Restaurant
{
	public class DefaultLocation
	{
        /// <summary>
        /// Defaults to center 0 with empty names rather than null.
        /// </summary>
        public DefaultLocation()
        {
            SaleCenterId = 0;
            SaleCenterName = "";
            SaleLocationName = "";
        }

        public DefaultLocation(int saleCenterId, String saleCenterName, String saleLocationName)
        {
            SaleCenterId = saleCenterId;
            SaleCenterName = saleCenterName;
            SaleLocationName = saleLocationName;
        }

        public int SaleCenterId { get; private set; }
        public String SaleCenterName { get; private set; }
        public String SaleLocationName { get; private set; }

        public bool Equals(DefaultLocation other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            return other.SaleCenterId == SaleCenterId 
                    && Equals(other.SaleCenterName, SaleCenterName)
                    && Equals(other.SaleLocationName, SaleLocationName);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Compares against the exact DefaultLocation type, so derived types never compare
            // equal through this overload.
            if (obj.GetType() != typeof (DefaultLocation)) return false;
            return Equals((DefaultLocation)obj);
        }

        /// <summary>
        /// Folds the id and both names with multiply-by-397-then-xor, treating a null name as 0;
        /// unchecked lets the multiplication wrap instead of throwing. For id 1 and two null names
        /// the result is 1*397*397 = 157609.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int result = SaleCenterId;
                result = (result * 397) ^ (SaleCenterName != null ? SaleCenterName.GetHashCode() : 0);
                result = (result * 397) ^ (SaleLocationName != null ? SaleLocationName.GetHashCode() : 0);
                return result;
            }
        }

	}
}
