using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.SystemManagement;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Parameters for changing prices by margin for one sale-format role.
    /// </summary>
    public class ChangePricesByMarginsParamsDTO
    {
        public ChangePricesByMarginsParamsDTO()
        {
            Role = SaleFormatRole.Main;
            Type = ProductMarginModificationType.FixedMargin;
            // Nullable, so "no factor given" is distinct from a factor of 0.
            RoundFactor = null;
            // With Percentage 0, the parameters are complete but request no change.
            Percentage = 0;
        }

        public SaleFormatRole Role { get; set; }

        /// <summary>
        /// The type of the modification
        /// </summary>
        public ProductMarginModificationType Type { get; set; }

        /// <summary>
        /// Approximates the new price to the indicated decimals.
        /// </summary>
        public decimal? RoundFactor { get; set; }

        /// <summary>
        /// Amount to be modified.
        /// </summary>
        public decimal Percentage { get; set; }
    }
}
