/*
 * Links a customer to a warehouse as a logically deletable entity. Both references start as
 * non-null defaults and both setters reject null. Because of this, ToString can read FiscalName
 * and Name without null checks.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    ///     Cliente Interno
    /// </summary>
    public class InternalCustomer : LogicalDeletionEntity<InternalCustomer>
    {
        private Warehouse.Warehouse customerCustomerWarehouse;
        private Customer customer;

        /// <summary>
        ///     Constructor de la clase.
        /// </summary>
        public InternalCustomer()
        {
            // Starts from the Warehouse.Null placeholder rather than null, so the non-null rule
            // the setter enforces holds from construction onward.
            customerCustomerWarehouse = Warehouse.Warehouse.Null;
            customer = new Customer();
        }

        #region Public Methods

        /// <summary>
        ///     Almacén del cliente
        /// </summary>
        public Warehouse.Warehouse CustomerWarehouse
        {
            get { return customerCustomerWarehouse; }
            set
            {
                Check.Require(value != null, "El almacén no puede ser nulo");
                customerCustomerWarehouse = value;
            }
        }

        /// <summary>
        ///     Cliente
        /// </summary>
        public Customer Customer
        {
            get { return customer; }
            set
            {
                Check.Require(value != null, "El cliente no puede ser nulo");
                customer = value;
            }
        }

        #endregion

        #region Override

        public override string ToString()
        {
            // Reads the fields directly; with Id 7 the text is "Cliente Interno/7: " followed by
            // the customer's fiscal name, " - " and the warehouse name.
            return $"Cliente Interno/{Id}: {customer.FiscalName} - {customerCustomerWarehouse.Name}";
        }

        #endregion
    }
}
