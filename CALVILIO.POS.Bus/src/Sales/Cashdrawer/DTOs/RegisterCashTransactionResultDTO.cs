/*
 * Outcome of registering a cash transaction: whether it was recorded and whether a receipt was
 * printed. Both flags start false.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs
{
    public class RegisterCashTransactionResultDTO
    {
        public RegisterCashTransactionResultDTO()
        {
            Registered = false;
            Printed = false;
        }
        public bool Registered { get; set; }
        public bool Printed { get; set; }
    }
}
