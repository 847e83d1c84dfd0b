using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.SystemManagement;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Parameters for a bulk price change on one price list.
    /// </summary>
    public class ChangePricesParamsDTO
    {
        // the default price list always exists, so it's OK to use an empty string for it

        public ChangePricesParamsDTO()
        {
            // PriceList starts as "", which the note above covers.
            PriceList = "";
            Type = PriceModificationType.Coin;
            Mode = ProductRoleToModify.All;
            // Nullable, so "no factor given" is distinct from a factor of 0.
            RoundFactor = null;
            // Amount is decimal, so monetary values keep exact decimal digits.
            Amount = 0;
        }

        /// <summary>
        /// PriceList where the change will apply.
        /// </summary>
        public string PriceList { get; set; }

        /// <summary>
        /// The type of the modification
        /// </summary>
        public PriceModificationType Type { get; set; }

        /// <summary>
        /// Mode of modifying the products.
        /// </summary>
        public ProductRoleToModify Mode { get; set; }

        /// <summary>
        /// Approximates the new price to the indicated decimals.
        /// </summary>
        public decimal? RoundFactor { get; set; }

        /// <summary>
        /// Amount to be modified.
        /// </summary>
        public decimal Amount { get; set; }
    }
}
