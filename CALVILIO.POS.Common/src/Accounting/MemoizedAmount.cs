/*
 * Takes a snapshot of another amount. Every figure is read once in the constructor and stored, so
 * later reads do not rerun the source's calculations or follow its changes.
 */
namespace CALVILIO.POS.Common.Accounting
{
    public class MemoizedAmount : AbstractAmount
    {
        /// <summary>
        /// Reading the source runs all its calculations now, so any exception thrown by a source
        /// getter surfaces from this constructor.
        /// </summary>
        public MemoizedAmount(AbstractAmount amount)
        {
            Tax1 = amount.Tax1;
            Tax2 = amount.Tax2;
            Tax3 = amount.Tax3;
            Tax4 = amount.Tax4;
            Tax5 = amount.Tax5;
            Tax6 = amount.Tax6;
            Tax7 = amount.Tax7;
            Tax8 = amount.Tax8;
            Tax9 = amount.Tax9;
            Tax10 = amount.Tax10;
            ServiceCharge = amount.ServiceCharge;
            Surcharge = amount.Surcharge;
            Gross = amount.Gross;
            Net = amount.Net;
            Tax = amount.Tax;
            // Total is taken from the source's Total.
            Total = amount.Total;
        }

        public override decimal Surcharge { get; set; }
        public override decimal Net { get; set; }
        public override decimal Gross { get; set; }
        public override decimal Tax { get; set; }
        public override decimal Total { get; set; }
    }
}
