/*
 * Company record holding names, Cif, contact channels, an address, an editable flag and a contact
 * string. Equality and hashing cover Id, both names, Cif, telephone, email, web and address, but
 * not IsEditable or Contact. So two companies that differ only in those two fields compare equal.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CompanyDTO : IWithIdentity
    {
        public CompanyDTO()
        {
            Id = 0;
            FiscalName = String.Empty;
            BusinessName = string.Empty;
            Cif = string.Empty;
            Telephone = string.Empty;
            Email = string.Empty;
            Web = string.Empty;
            Address = new AddressDTO();
            IsEditable = false;
            Contact = string.Empty;
        }

        public int Id { get; set; }
        public string FiscalName { get; set; }
        public string BusinessName { get; set; }
        public string Cif { get; set; }
        public string Telephone { get; set; }
        public string Email { get; set; }
        public string Web { get; set; }
        public AddressDTO Address { get; set; }
        public bool IsEditable { get; set; }
        public string Contact { get; set; }

        #region INTERNAL

        /// <summary>
        /// Returns false on null and true on the same reference; otherwise it compares each field
        /// with object.Equals, so strings match by value and Address uses its own Equals. Unlike
        /// the object override, it does not check the runtime type.
        /// </summary>
        public bool Equals(CompanyDTO obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;

            return obj.Id == Id
                && Equals(obj.FiscalName, FiscalName)
                && Equals(obj.BusinessName, BusinessName)
                && Equals(obj.Cif, Cif)
                && Equals(obj.Telephone, Telephone)
                && Equals(obj.Email, Email)
                && Equals(obj.Web, Web)
                && Equals(obj.Address, Address);
        }

        /// <summary>
        /// Accepts only objects whose runtime type is exactly CompanyDTO, so a derived instance
        /// never compares equal through this path.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(CompanyDTO)) return false;
            return Equals((CompanyDTO)obj);
        }

        /// <summary>
        /// Mixes in the same fields that Equals compares, multiplying by 397 and XOR-ing each one;
        /// null members add 0, and the arithmetic wraps inside unchecked.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (FiscalName != null ? FiscalName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (BusinessName != null ? BusinessName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Cif != null ? Cif.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Telephone != null ? Telephone.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Email != null ? Email.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Web != null ? Web.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Address != null ? Address.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion
    }
}
