/*
 * Edit form for an internal customer, linking one warehouse to one customer. Each selected value
 * sits beside an array of choices. On a new instance the two selections are empty objects and the
 * two arrays are empty, so none of them is null.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class InternalCustomerForEditionDTO : IWithIdentity
    {
        public InternalCustomerForEditionDTO()
        {
            Id = 0;
            CustomerWarehouse = new WarehouseInListDTO();
            ExistingWarehouses = [];
            Customer = new CustomerInListDTO();
            ExistingCustomers = [];
        }

        public int Id { get; set; }

        public WarehouseInListDTO CustomerWarehouse { get; set; }

        public WarehouseInListDTO[] ExistingWarehouses { get; set; }

        public CustomerInListDTO Customer { get; set; }

        public CustomerInListDTO[] ExistingCustomers { get; set; }
    }
}
