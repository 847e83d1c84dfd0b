/*
 * Immutable buyer details: identifier, tax code, fiscal and business names, discount rate,
 * surcharge flag, country code and address, all fixed at construction. The parameterless
 * constructor yields an empty customer with id 0, while the full constructor demands a positive
 * id, so id 0 marks the empty form. Equality and hashing use all eight fields.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant {

    public class BuyerCustomer {
        private readonly int id;
        private readonly string cif;
        private readonly string fiscalName;
        private readonly string businessName;
        private readonly decimal discountRate;
        private readonly Address address;
        private readonly bool applySurcharge;
        private readonly string countryCode;

        public BuyerCustomer() {
            this.id = 0;
            this.cif = "";
            this.fiscalName = "";
            this.businessName = "";
            this.discountRate = 0m;
            this.applySurcharge = false;
            // The empty customer still gets a non-null Address, and its country code comes from
            // Customer.DEFAULT_COUNTRY_CODE rather than being left null.
            this.address = new Address();
            this.countryCode = Customer.DEFAULT_COUNTRY_CODE;
        }

        /// <summary>
        /// cif and countryCode are stored as given and may be null or empty; a null businessName
        /// becomes an empty string; fiscalName must be non-empty, address non-null and discountRate
        /// zero or more.
        /// </summary>
        public BuyerCustomer(int id, string cif, string fiscalName, string businessName, decimal discountRate,
                            bool applySurcharge, string countryCode, Address address) {
            Check.Require(id > 0, "El id debe ser > 0");
            Check.Require(!String.IsNullOrEmpty(fiscalName), "fiscalName debe ser != null y no vacío");
            Check.Require(address != null, "La dirección no puede ser nula");
            Check.Require(discountRate >= 0, "El discount rate no puede ser negativo");

            this.id = id;
            this.cif = cif;
            this.fiscalName = fiscalName;
            this.businessName = businessName ?? "";
            this.discountRate = discountRate;
            this.address = address;
            this.applySurcharge = applySurcharge;
            this.countryCode = countryCode;
        }

        public int Id
        {
            get { return this.id; }
        }

        public string Cif
        {
            get { return this.cif; }
        }

        public string FiscalName
        {
            get { return this.fiscalName; }
        }

        public string BusinessName
        {
            get { return this.businessName; }
        }

        public decimal DiscountRate
        {
            get { return this.discountRate; }
        }

        public Address Address
        {
            get { return this.address; }
        }

        public bool ApplySurcharge
        {
            get { return this.applySurcharge; }
        }

        public string CountryCode
        {
            get { return this.countryCode; }
        }

        /// <summary>
        /// Compares every field; address goes through the static object.Equals, which treats two
        /// null addresses as equal and otherwise uses Address's own Equals.
        /// </summary>
        protected bool Equals(BuyerCustomer other) {
            return id == other.id && cif == other.cif && fiscalName == other.fiscalName && businessName == other.businessName
                && discountRate == other.discountRate && Equals(address, other.address) && applySurcharge == other.applySurcharge && countryCode== other.countryCode;
        }

        public override bool Equals(object obj)
        {
            if (null == obj)
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // The exact type test keeps subclass instances unequal to plain BuyerCustomer
            // instances holding the same data.
            if (obj.GetType() != this.GetType())
                return false;
            return Equals((BuyerCustomer) obj);
        }

        public override int GetHashCode()
        {
            // Starts from id, then for each of the other seven fields multiplies by 397 and XORs
            // in that field's hash, with 0 for a null string or address. This keeps the method
            // from throwing on the null cif or countryCode that the full constructor allows.
            return ((((((this.id * 397 ^ (this.cif != null ? this.cif.GetHashCode() : 0)) * 397
                ^ (this.fiscalName != null ? this.fiscalName.GetHashCode() : 0)) * 397
                ^ (this.businessName != null ? this.businessName.GetHashCode() : 0)) * 397
                ^ this.discountRate.GetHashCode()) * 397 ^ (this.address != null ? this.address.GetHashCode() : 0)) * 397
                ^ this.applySurcharge.GetHashCode()) * 397 ^ (this.countryCode != null ? this.countryCode.GetHashCode() : 0);
        }
    }
}
