/*
 * Carries a count of pending operations and their total amount for one sale center and location.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class PendingOperationsEntry
    {
        public string SaleCenter { get; set; }
        public string Location { get; set; }
        public int Operations { get; set; }
        public decimal Amount { get; set; }
    }
}
