/*
 * Named customer category with logical deletion whose Name can never be set to null, plus a shared
 * Null instance that stands for having no type.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class CustomerType : LogicalDeletionEntity<CustomerType>
    {
        private string name;

        public static CustomerType Null = new NullCustomerType();

        protected CustomerType()
        {
        }

        public CustomerType(String name)
        {
            Check.Require(name != null, "Name no puede ser null");

            this.name = name;
        }

        public virtual String Name
        {
            get { return name; }
            set
            {
                Check.Require(value != null, "El valor no puede ser nulo");

                name = value;
            }
        }

        public override String ToString() {
			return string.Format("Tipo de Cliente/{0}: {1}", Id, Name);
        }

        /// <summary>
        /// Null-object subtype: Name always reads as empty and ignores writes, so the shared
        /// instance cannot be renamed.
        /// </summary>
        private class NullCustomerType : CustomerType
        {
            public NullCustomerType() : base("") {}

            public override String Name
            {
                get { return string.Empty; }
                set {}
            }
        }
    }
}
