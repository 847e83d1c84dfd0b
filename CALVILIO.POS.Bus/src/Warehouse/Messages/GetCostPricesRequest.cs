/*
 * Carries a single ProductForEditionDTO in Product. The constructor fills it with a new empty DTO,
 * so a freshly built request never holds a null product.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetCostPricesRequest : AbstractMessage
    {
        #region Properties

        public ProductForEditionDTO Product { get; set; }

        #endregion
        
        #region Constructors

        public GetCostPricesRequest()
        {
            Product = new ProductForEditionDTO();
        }

        #endregion
    }
}
