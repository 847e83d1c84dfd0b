/*
 * Holds the business's own identity and contact data: names, tax code, address, telephone, email,
 * web and contact person. The full constructor accepts only id 1, and equality and hashing rest on
 * Id alone, ignoring every other field.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant {

    /// <summary>
    /// Store specific information:
    /// * Name of the restaurant
    /// * Nif, Cif
    /// * Contact details
    /// * etc.
    /// </summary>
    public class Company {
        /// <summary>
        /// Leaves Id at 0 and all fields null; after that, Id can be set only from inside this
        /// assembly.
        /// </summary>
        public Company(){}

        /// <summary>
        /// businessName, fiscalName, cif and address must be non-null, but empty strings pass; web,
        /// email, telephone and contact are stored unchecked.
        /// </summary>
        public Company(int id, string cif, string fiscalName, string businessName, string web ,string email , string telephone, Address address, string contact) {
            Check.Require(businessName != null, "name debe ser != null");
            Check.Require(fiscalName != null, "name debe ser != null");
            Check.Require(cif != null, "El CIF no puede ser nulo");
            Check.Require(id == 1, "el id debe ser 1 ");
            Check.Require(address != null, "la dirección no puede ser nula");

            this.Id = id;
            this.web = web;
            this.email = email;
            this.telephone = telephone;
            this.address = address;
            this.cif = cif;
            this.fiscalName = fiscalName;
            this.businessName = businessName;
            this.contact = contact;
        }

        public int Id {
            get; internal set;
        }

        private Address address;
        private string businessName;
        private string cif;
        private string email;
        private string fiscalName;
        private string telephone;
        private string web;
        private string contact;

        /// <summary>
        /// The setters apply none of the constructor's checks, so a name, cif or address can be set
        /// to null afterwards.
        /// </summary>
        public string BusinessName {
            get { return this.businessName; }
            set { businessName = value; }
        }

        public string FiscalName
        {
            get { return this.fiscalName; }
            set { fiscalName = value; }
        }

        public string Cif {
            get { return this.cif; }
            set { this.cif = value; }
        }

        public Address Address {
            get { return this.address; }
            set { this.address = value; }
        }

        public string Telephone {
            get { return this.telephone; }
            set { this.telephone = value; }
        }

        public string Email {
            get { return this.email; }
            set { this.email = value; }
        }

        public string Web {
            get { return this.web; }
            set { this.web = value; }
        }

        public string Contact {
            get { return this.contact; }
            set { this.contact = value; }
        }

        public override bool Equals(object obj) {
            // A non-Company argument becomes null through as, and Equals(Company) then returns
            // false.
            return ReferenceEquals(this, obj) || this.Equals(obj as Company);
        }

        /// <summary>
        /// Two instances with Id 1 are equal even if their names or addresses differ.
        /// </summary>
        public virtual bool Equals(Company company) {
            return null != company && Id == company.Id;
        }

        public override int GetHashCode() {
            // Hashes the text Company/1 for Id 1, so equal Ids always give equal hashes,
            // consistent with Equals.
            return string.Format("Company/{0}", this.Id).GetHashCode();
        }
    }
}
