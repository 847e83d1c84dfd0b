/*
 * Snapshot of a payment in progress: the amounts to pay, pending, paid, change and tip, all
 * decimals starting at zero, plus an error message and whether enough change is available.
 * ThereIsEnoughChange defaults to false, so a status that was never filled in reports too little
 * change.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs
{
    public class PaymentsStatusDTO
    {
        public PaymentsStatusDTO()
        {
            AmountToPay = decimal.Zero;
            PendingAmount = decimal.Zero;
            ChangeAmount = decimal.Zero;
            PaidAmount= decimal.Zero;
            TipAmount = decimal.Zero;
            ErrorMessage = "";
            ThereIsEnoughChange = false;
        }

        public decimal AmountToPay { get; set; }
        public decimal PendingAmount { get; set; }
        public decimal ChangeAmount { get; set; }
        public decimal PaidAmount { get; set; }
        public decimal TipAmount { get; set; }
        public string ErrorMessage { get; set; }
        public bool ThereIsEnoughChange { get; set; }

    }
}
