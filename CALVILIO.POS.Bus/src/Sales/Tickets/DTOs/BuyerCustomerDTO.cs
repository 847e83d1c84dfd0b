/*
 * Describes the customer a ticket is sold to: fiscal identity, discount rate, address, surcharge
 * flag and country code. It gives the type value equality with a matching hash code.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class BuyerCustomerDTO
    {
        /// <summary>
        /// Strings start empty and Address starts as an empty AddressDTO, so a new buyer has id 0
        /// and no null members.
        /// </summary>
        public BuyerCustomerDTO()
        {
            Id = 0;
            Cif = "";
            FiscalName = "";
            BusinessName = "";
            DiscountRate = 0;
            Address = new AddressDTO();
            ApplySurcharge = false;
            CountryCode = "";
        }

        public int Id { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
        public string BusinessName { get; set; }
        public decimal DiscountRate { get; set; }
        public AddressDTO Address { get; set; }
        public bool ApplySurcharge { get; set; }
        public string CountryCode { get; set; }

        protected bool Equals(BuyerCustomerDTO other)
        {
            // Address is compared through static object.Equals, which reaches AddressDTO's value
            // comparison. CountryCode is not compared, so buyers that differ only in country are
            // equal.
            return Id == other.Id && string.Equals(Cif, other.Cif) && string.Equals(FiscalName, other.FiscalName) && string.Equals(BusinessName, other.BusinessName) && DiscountRate == other.DiscountRate && Equals(Address, other.Address) && ApplySurcharge.Equals(other.ApplySurcharge);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((BuyerCustomerDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Seeds with Id, then folds in the same six other fields Equals uses, each step
                // multiplying by 397 and xoring. CountryCode is left out here too, which keeps
                // equal buyers hashing alike.
                int hashCode = Id;
                hashCode = (hashCode * 397) ^ (Cif != null ? Cif.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (FiscalName != null ? FiscalName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BusinessName != null ? BusinessName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ DiscountRate.GetHashCode();
                hashCode = (hashCode * 397) ^ (Address != null ? Address.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ ApplySurcharge.GetHashCode();
                return hashCode;
            }
        }
    }
}
