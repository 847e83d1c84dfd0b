/*
 * Represents one customer as a list row, with Type and ParentCustomer held as plain strings beside
 * ParentCustomerId. Equality and hashing are based only on Id, so instances compare and act as
 * hash keys by identity rather than by content.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;
using System;


using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class CustomerInListDTO : IWithIdentity
    {
        public CustomerInListDTO()
        {
            Id = 0;
            ContactPerson = "";
            FiscalName = "";
            Telephone = "";
            BusinessName = "";
            Cif = "";
            Email = "";
            SendMailing = false;
            AccountCode = "";
            Address = new AddressDTO();
            GroupsSummary = "";
            WorkplacesSummary = "";
            Type = string.Empty;
            ParentCustomerId = 0;
            ParentCustomer = string.Empty;
            CountryCode = string.Empty;
            CardNumber = string.Empty;
        }

        public int Id { get; set; }
        public string ContactPerson { get; set; }
        public string FiscalName { get; set; }
        public string BusinessName { get; set; }

        /// <summary>
        /// Telephone number
        /// </summary>
        public string Telephone { get; set; }
        public string Cif { get; set; }
        public string Email { get; set; }
        public bool SendMailing { get; set; }
        public string AccountCode { get; set; }
        public AddressDTO Address { get; set; }
        public string GroupsSummary { get; set; }
        public string WorkplacesSummary { get; set; }
        public string Type { get; set; }
        public int ParentCustomerId { get; set; }
        public string ParentCustomer { get; set; }
        public string CountryCode { get; set; }
        public string CardNumber { get; set; }


        #region CustomerInListDTO Equality
        /// <summary>
        /// Two rows are equal when their Id values match, whatever their other fields hold. For
        /// example, rows with Id 7 but different FiscalName compare equal, and two fresh rows both
        /// still at Id 0 also compare equal.
        /// </summary>
        public bool Equals(CustomerInListDTO other)
        {
            if (other == null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return other.Id == this.Id;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // Requires the exact runtime type CustomerInListDTO, so an instance of a derived class
            // never equals one of these, even with the same Id.
            if (obj.GetType() != typeof(CustomerInListDTO))
                return false;

            return Equals((CustomerInListDTO)obj);
        }

        /// <summary>
        /// Returning Id keeps the hash consistent with Equals, because rows that compare equal
        /// share the same Id.
        /// </summary>
        public override int GetHashCode()
        {
            return Id;
        }

        #endregion
    }
}
