using CALVILIO.POS.Common.SystemManagement;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Parameters for copying prices from one price list to another.
    /// </summary>
    public class CopyPricesParamsDTO
    {
        public CopyPricesParamsDTO()
        {
            // Both lists start as "", so From and To are equal until a caller sets them.
            FromPriceList = "";
            ToPriceList = "";
            Mode = ProductRoleToModify.All;
        }

        /// <summary>
        /// PriceList to copy from.
        /// </summary>
        public string FromPriceList { get; set; }

        /// <summary>
        /// PriceList to copy to.
        /// </summary>
        public string ToPriceList { get; set; }

        /// <summary>
        /// Mode of modifying the products.
        /// </summary>
        public ProductRoleToModify Mode { get; set; }
    }
}
