/*
 * Carries a whole PurchaseOrderForEditionDTO together with a HidePrices flag.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetPurchaseOrderAsPdfRequest : AbstractMessage
    {
        #region Properties

        public PurchaseOrderForEditionDTO PurchaseOrder { get; set; }
        public bool HidePrices { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults to an empty order with HidePrices false, so the flag is off unless the caller
        /// turns it on.
        /// </summary>
        public GetPurchaseOrderAsPdfRequest()
        {
            PurchaseOrder = new PurchaseOrderForEditionDTO();
            HidePrices = false;
        }

        #endregion
    }
}
