/*
 * Plain settable record of one user's cancellations; it overrides no Equals, so instances compare
 * by reference.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class CancellationsByUserEntry
    {
        public CancellationsByUserEntry()
        {}

        public string User { get; set; }
        public int Operations { get; set; }
        public decimal Quantity { get; set; }
        public decimal Total { get; set; }
    }
}
