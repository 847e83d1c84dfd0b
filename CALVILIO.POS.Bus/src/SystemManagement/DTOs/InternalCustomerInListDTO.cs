/*
 * List row for an internal customer with its warehouse name and customer fiscal name; both strings
 * start empty and Id starts at 0.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class InternalCustomerInListDTO : IWithIdentity
    {
        public InternalCustomerInListDTO()
        {
            Id = 0;
            WarehouseName = string.Empty;
            CustomerFiscalName = string.Empty;
        }

        public int Id { get; set; }

        public string WarehouseName { get; set; }

        public string CustomerFiscalName { get; set; }
    }
}
