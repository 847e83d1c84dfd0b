/*
 * Result of a check on previous payments: an error text, whether a customer must be given, and
 * which customer type applies.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class CheckPreviousPaymentsResultDTO
    {
        public CheckPreviousPaymentsResultDTO()
        {
            ErrorMessage = string.Empty;
            RequireCustomer = false;
            // Holds a blank customer type rather than null, so callers can read it even when
            // RequireCustomer is false.
            CustomerType = new CustomerTypeInListDTO();
        }

        public string ErrorMessage { get; set; }

        public bool RequireCustomer { get; set; }

        public CustomerTypeInListDTO CustomerType { get; set; }
    }
}
