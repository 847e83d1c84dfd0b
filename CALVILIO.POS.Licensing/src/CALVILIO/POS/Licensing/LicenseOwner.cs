/*
 * Immutable description of the business a license is registered to, used to keep all licenses of
 * one installation under the same owner. IsTheSameAs is the loose check for that: it compares
 * fiscal name, CIF and zip code, trimmed and case-insensitive, and an empty owner matches
 * anything. Equals and GetHashCode are stricter and compare all nine fields exactly.
 */
using System;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Licensing
{
    public class LicenseOwner
    {
        private readonly string fiscalName;
        private readonly string businessName;
        private readonly string cif;
        private readonly Address address;
        private readonly string contact;
        private readonly string phone;
        private readonly string email;
        private readonly string web;
        private readonly string businessType;

        /// <summary>
        /// Uses empty strings rather than null, so SameString's Trim calls on this owner do not
        /// fail.
        /// </summary>
        public LicenseOwner() : this(string.Empty, string.Empty, string.Empty, new Address(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty)
        {
        }

        public LicenseOwner(string fiscalName, string businessName, string cif, Address address, string contact, string phone, string email, string web, string businessType)
        {
            this.fiscalName = fiscalName;
            this.businessName = businessName;
            this.cif = cif;
            this.address = address;
            this.contact = contact;
            this.phone = phone;
            this.email = email;
            this.web = web;
            this.businessType = businessType;
        }

        public string FiscalName
        {
            get { return fiscalName; }
        }

        public string BusinessName
        {
            get { return businessName; }
        }

        public string Cif
        {
            get { return cif; }
        }

        public Address Address
        {
            get { return address; }
        }

        public string Contact
        {
            get { return contact; }
        }

        public string Phone
        {
            get { return phone; }
        }

        public string Email
        {
            get { return email; }
        }

        public string Web
        {
            get { return web; }
        }

        public string BusinessType
        {
            get { return businessType; }
        }

        public bool IsTheSameAs(LicenseOwner owner)
        {
            // If either side is empty the owners count as compatible. A license without owner data
            // can therefore join any container, and any license can join a container whose owner
            // is empty.
            if (IsEmpty() || owner.IsEmpty()) return true;

            // Only these three fields decide. For example, " ABC " and "abc" match, while a
            // different phone or email is ignored. All three strings on both sides, and both
            // addresses, must be non-null, since Trim and ZipCode are called directly.
            return this.SameString(fiscalName, owner.fiscalName) && this.SameString(cif, owner.cif) && this.SameString(address.ZipCode, owner.address.ZipCode);
        }

        private bool SameString(string str1, string str2)
        {
            return string.Equals(
                str1.Trim(), 
                str2.Trim(), 
                StringComparison.CurrentCultureIgnoreCase);
        }

        public bool IsEmpty()
        {
            // Empty only when fiscal name, CIF and zip code are all null or empty. Other fields,
            // such as email, do not count.
            return string.IsNullOrEmpty(fiscalName) && string.IsNullOrEmpty(cif) && string.IsNullOrEmpty(address.ZipCode);
        }

        protected bool Equals(LicenseOwner other)
        {
            // Requires an exact, case-sensitive match of all nine fields, with the address
            // compared through its own Equals. Unlike IsTheSameAs, a difference in whitespace or
            // case makes two owners unequal.
            return string.Equals(fiscalName, other.fiscalName) && string.Equals(businessName, other.businessName) && string.Equals(cif, other.cif) && Equals(address, other.address) && string.Equals(contact, other.contact) && string.Equals(phone, other.phone) && string.Equals(email, other.email) && string.Equals(web, other.web) && string.Equals(businessType, other.businessType);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type check, so an instance of a subclass never equals a plain LicenseOwner.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((LicenseOwner)obj);
        }

        public override int GetHashCode()
        {
            // Folds in the same fields Equals uses, multiplying by 397 and applying xor at each
            // step. unchecked lets the multiplication wrap on overflow instead of throwing in a
            // checked build.
            unchecked
            {
                var hashCode = (fiscalName != null ? fiscalName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (businessName != null ? businessName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (cif != null ? cif.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (address != null ? address.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (contact != null ? contact.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (phone != null ? phone.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (email != null ? email.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (web != null ? web.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (businessType != null ? businessType.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
