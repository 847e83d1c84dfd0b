/*
 * Models a tax with an id, name, rate and surcharge rate stored as fractions, an enabled flag and
 * a VatType. A shared Null instance overrides several setters to ignore writes. The public
 * constructors check their inputs with Check.Require, while the protected one lets the null object
 * start from defaults. Identity is the Id alone: Equals and GetHashCode ignore name, rates and
 * flags.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
namespace CALVILIO.POS.Domain.Accounting
{
    public class Vat
    {
        /// <summary>
        /// Shared null object built through the protected constructor, so its Id is 0, its name is
        /// empty, its rates are 0 and it is disabled.
        /// </summary>
        public static readonly Vat Null = new NullVat();

		#region Atributos
        
        private bool enabled;
        private int id;
        private decimal vatRate;
        private decimal surchargeRate;
        private VatType vatType;
        private string name = string.Empty;

        #endregion

        #region Constructores

        /// <summary>
        /// Leaves every field at its default and runs no checks; only derived types can call it.
        /// </summary>
        protected Vat()
        {}

        /// <summary>
        /// Chains to the full constructor with enabled set to true and the type left at IVA.
        /// </summary>
        public Vat(int id, string name, decimal vatRate, decimal surchargeRate):this(id, name, vatRate, surchargeRate, true)
        {}

        /// <summary>
        /// Preconditions: the name is non-null, both rates are zero or more, and the id is between
        /// 1 and 10 inclusive.
        /// </summary>
        public Vat(int id, string name, decimal vatRate, decimal surchargeRate, bool enabled, VatType vatType = VatType.IVA)
        {
            Check.Require(name != null, "name debe ser != null");
            Check.Require(vatRate >= 0, "vatRate debe ser >= 0");
            Check.Require(surchargeRate >= 0, "surchargeRate debe ser >= 0");
            Check.Require(id >= 1 && id <= 10, "el id debe ser >= 1 y <= 10");

            this.id = id;
            this.name = name;
            this.vatRate = vatRate;
            this.surchargeRate = surchargeRate;
            this.enabled = enabled;
            this.vatType = vatType;
        }

        #endregion
        
        #region Propiedades

        public virtual int Id
        {
            get { return id; }
            set { id = value; }
        }

        public VatType VatType
        {
            get
            {
                return vatType;
            }
            set
            {
                vatType = value;
            }
        }

        public virtual string Name
        {
            get { return name; }
            set { name = value; }
        }

        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        public virtual decimal SurchargeRate
        {
            get { return surchargeRate; }
            set { surchargeRate = value; }
        }
        public virtual decimal VatRate
        {
            get { return vatRate; }
            set { vatRate = value; }
        }

        /// <summary>
        /// Shows the fractional rate as a percentage. A VatRate of 0.21 reads as 21, and setting 10
        /// stores 0.1. It writes the field directly rather than going through the virtual VatRate
        /// setter.
        /// </summary>
        public decimal VatPercentage
        {
            get { return vatRate * 100; }
            set { vatRate = value / 100; }
        }

        /// <summary>
        /// Same conversion for the surcharge: a rate of 0.052 reads as 5.2.
        /// </summary>
        public decimal SurchargePercentage
        {
            get { return surchargeRate * 100; }
            set { surchargeRate = value / 100; }
        }
        #endregion
        
        #region Miembros de Object
  
        public override string ToString()
        {
            // For example, id 3 named Reducido gives "Impuesto/3: Reducido".
            return $"Impuesto/{Id}: {Name}";
        }

        public override bool Equals(object obj)
        {
            // Objects that are not a Vat reach the typed overload as null, which returns false.
            return ReferenceEquals(this, obj) || Equals(obj as Vat);
        }

        public virtual bool Equals(Vat vat)
        {
            // Any two Vat instances with the same Id match, whatever their names, rates or flags.
            return vat != null && (Id == vat.Id);
        }

        public override int GetHashCode()
        {
            // Hashes the text "Vat/{Id}", so equal ids give equal hashes, in line with Equals.
            return string.Format("Vat/{0}", Id).GetHashCode();
        }

        #endregion
        
        private class NullVat : Vat
        {
            /// <summary>
            /// Returns the stored value but discards assignments, so the shared Null instance keeps
            /// its id.
            /// </summary>
            public override int Id
            {
                get { return base.Id; }
                set { }
            }

            public override string Name
            {
                get { return base.Name; }
                set { }
            }

            public override bool Enabled
            {
                get { return base.Enabled; }
                set { }
            }

            public override decimal VatRate
            {
                get { return base.VatRate; }
                set { }
            }
        }
    }
}
