/*
 * Flat report row for one warehouse: a name plus ten fixed tax slots, each with six decimal
 * figures (percentage, gross, tax, net, surcharge and surcharge percentage). Slots are numbered
 * properties, not a collection, so a row can hold at most ten tax rates. Holding more would mean
 * adding six properties and six constructor assignments per extra slot. Nothing here computes or
 * checks any figure, so relations between gross, net and tax are left to the code that fills the
 * row.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TotalPurchasesByWarehouseDTO
    {
        public TotalPurchasesByWarehouseDTO() {
            // Warehouse is a string, whose default would otherwise be null. Starting it empty lets
            // consumers format it without a null check.
            this.Warehouse = string.Empty;
            // Each of the sixty decimal slots is set to zero. A slot with no purchases therefore
            // reads as 0, which looks the same as a rate that is really zero.
            Tax1Percentage = decimal.Zero;
            Tax1Gross = decimal.Zero;
            Tax1Tax = decimal.Zero;
            Tax1Net = decimal.Zero;
            Tax1Surcharge = decimal.Zero;
            Tax1SurchargePercentage = decimal.Zero;
            Tax2Percentage = decimal.Zero;
            Tax2Gross = decimal.Zero;
            Tax2Tax = decimal.Zero;
            Tax2Net = decimal.Zero;
            Tax2Surcharge = decimal.Zero;
            Tax2SurchargePercentage = decimal.Zero;
            Tax3Percentage = decimal.Zero;
            Tax3Gross = decimal.Zero;
            Tax3Tax = decimal.Zero;
            Tax3Net = decimal.Zero;
            Tax3Surcharge = decimal.Zero;
            Tax3SurchargePercentage = decimal.Zero;
            Tax4Percentage = decimal.Zero;
            Tax4Gross = decimal.Zero;
            Tax4Tax = decimal.Zero;
            Tax4Net = decimal.Zero;
            Tax4Surcharge = decimal.Zero;
            Tax4SurchargePercentage = decimal.Zero;
            Tax5Percentage = decimal.Zero;
            Tax5Gross = decimal.Zero;
            Tax5Tax = decimal.Zero;
            Tax5Net = decimal.Zero;
            Tax5Surcharge = decimal.Zero;
            Tax5SurchargePercentage = decimal.Zero;
            Tax6Percentage = decimal.Zero;
            Tax6Gross = decimal.Zero;
            Tax6Tax = decimal.Zero;
            Tax6Net = decimal.Zero;
            Tax6Surcharge = decimal.Zero;
            Tax6SurchargePercentage = decimal.Zero;
            Tax7Percentage = decimal.Zero;
            Tax7Gross = decimal.Zero;
            Tax7Tax = decimal.Zero;
            Tax7Net = decimal.Zero;
            Tax7Surcharge = decimal.Zero;
            Tax7SurchargePercentage = decimal.Zero;
            Tax8Percentage = decimal.Zero;
            Tax8Gross = decimal.Zero;
            Tax8Tax = decimal.Zero;
            Tax8Net = decimal.Zero;
            Tax8Surcharge = decimal.Zero;
            Tax8SurchargePercentage = decimal.Zero;
            Tax9Percentage = decimal.Zero;
            Tax9Gross = decimal.Zero;
            Tax9Tax = decimal.Zero;
            Tax9Net = decimal.Zero;
            Tax9Surcharge = decimal.Zero;
            Tax9SurchargePercentage = decimal.Zero;
            Tax10Percentage = decimal.Zero;
            Tax10Gross = decimal.Zero;
            Tax10Tax = decimal.Zero;
            Tax10Net = decimal.Zero;
            Tax10Surcharge = decimal.Zero;
            Tax10SurchargePercentage = decimal.Zero;
        }
        /// <summary>
        /// Display name of the warehouse. It is a free string, not an id.
        /// </summary>
        public string Warehouse { get; set; }
        /// <summary>
        /// First tax slot. Its six properties form the pattern that every later slot repeats with a
        /// higher number.
        /// </summary>
        public decimal Tax1Percentage  { get; set; }
        public decimal Tax1Gross  { get; set; }
        public decimal Tax1Tax  { get; set; }
        public decimal Tax1Net  { get; set; }
        public decimal Tax1Surcharge  { get; set; }
        public decimal Tax1SurchargePercentage  { get; set; }
        /// <summary>
        /// Second tax slot, same six-field layout as the first.
        /// </summary>
        public decimal Tax2Percentage  { get; set; }
        public decimal Tax2Gross  { get; set; }
        public decimal Tax2Tax  { get; set; }
        public decimal Tax2Net  { get; set; }
        public decimal Tax2Surcharge  { get; set; }
        public decimal Tax2SurchargePercentage  { get; set; }
        /// <summary>
        /// Third tax slot, same layout.
        /// </summary>
        public decimal Tax3Percentage  { get; set; }
        public decimal Tax3Gross  { get; set; }
        public decimal Tax3Tax  { get; set; }
        public decimal Tax3Net  { get; set; }
        public decimal Tax3Surcharge  { get; set; }
        public decimal Tax3SurchargePercentage  { get; set; }
        /// <summary>
        /// Fourth tax slot, same layout.
        /// </summary>
        public decimal Tax4Percentage  { get; set; }
        public decimal Tax4Gross  { get; set; }
        public decimal Tax4Tax  { get; set; }
        public decimal Tax4Net  { get; set; }
        public decimal Tax4Surcharge  { get; set; }
        public decimal Tax4SurchargePercentage  { get; set; }
        /// <summary>
        /// Fifth tax slot, same layout.
        /// </summary>
        public decimal Tax5Percentage  { get; set; }
        public decimal Tax5Gross  { get; set; }
        public decimal Tax5Tax  { get; set; }
        public decimal Tax5Net  { get; set; }
        public decimal Tax5Surcharge  { get; set; }
        public decimal Tax5SurchargePercentage  { get; set; }
        /// <summary>
        /// Sixth tax slot, same layout.
        /// </summary>
        public decimal Tax6Percentage  { get; set; }
        public decimal Tax6Gross  { get; set; }
        public decimal Tax6Tax  { get; set; }
        public decimal Tax6Net  { get; set; }
        public decimal Tax6Surcharge  { get; set; }
        public decimal Tax6SurchargePercentage  { get; set; }
        /// <summary>
        /// Seventh tax slot, same layout.
        /// </summary>
        public decimal Tax7Percentage  { get; set; }
        public decimal Tax7Gross  { get; set; }
        public decimal Tax7Tax  { get; set; }
        public decimal Tax7Net  { get; set; }
        public decimal Tax7Surcharge  { get; set; }
        public decimal Tax7SurchargePercentage  { get; set; }
        /// <summary>
        /// Eighth tax slot, same layout.
        /// </summary>
        public decimal Tax8Percentage  { get; set; }
        public decimal Tax8Gross  { get; set; }
        public decimal Tax8Tax  { get; set; }
        public decimal Tax8Net  { get; set; }
        public decimal Tax8Surcharge  { get; set; }
        public decimal Tax8SurchargePercentage  { get; set; }
        /// <summary>
        /// Ninth tax slot, same layout.
        /// </summary>
        public decimal Tax9Percentage  { get; set; }
        public decimal Tax9Gross  { get; set; }
        public decimal Tax9Tax  { get; set; }
        public decimal Tax9Net  { get; set; }
        public decimal Tax9Surcharge  { get; set; }
        public decimal Tax9SurchargePercentage  { get; set; }
        /// <summary>
        /// Tenth and last tax slot. It is the upper bound of what one row can hold.
        /// </summary>
        public decimal Tax10Percentage  { get; set; }
        public decimal Tax10Gross  { get; set; }
        public decimal Tax10Tax  { get; set; }
        public decimal Tax10Net  { get; set; }
        public decimal Tax10Surcharge  { get; set; }
        public decimal Tax10SurchargePercentage  { get; set; }        
    }
}
