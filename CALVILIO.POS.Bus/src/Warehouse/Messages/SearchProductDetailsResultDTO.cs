/*
 * A plain result object, not an AbstractMessage and without the message attribute, that pairs a
 * ProductDetailsDTO with a FailureMessage string. Both start non-null, and the message starts as
 * an empty string.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    public class SearchProductDetailsResultDTO
    {
        #region Properties

        public ProductDetailsDTO Product { get; set; }
        public string FailureMessage { get; set; }

        #endregion

        #region Constructors

        public SearchProductDetailsResultDTO()
        {
            Product = new ProductDetailsDTO();   
            FailureMessage = "";
        }

        #endregion
    }
}
