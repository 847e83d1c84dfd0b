/*
 * Outcome of a required-customer check. It starts invalid with an empty error text, so IsValid
 * must be set true explicitly.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class CheckRequiredCustomerResultDTO
    {
        public CheckRequiredCustomerResultDTO()
        {
            IsValid = false;
            ErrorMessage = string.Empty;
        }

        public string ErrorMessage { get; set; }

        public bool IsValid { get; set; }
    }
}
