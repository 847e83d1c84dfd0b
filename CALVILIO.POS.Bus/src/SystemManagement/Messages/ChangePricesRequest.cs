/*
 * Request message carrying the product prices to change together with a ChangePricesParamsDTO; the
 * constructor creates both, so neither starts null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    /// <summary>
    /// Marked blocking through the attribute's IsBlocking flag, unlike its response.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class ChangePricesRequest : PosMessages.AbstractMessage
    {
        public ChangePricesRequest()
        {
            // default values
            Prices = new PosDTO.ProductPriceForEditionDTO[0];
            Params = new PosDTO.ChangePricesParamsDTO();
        }

        public PosDTO.ProductPriceForEditionDTO[] Prices { get; set; }
        public PosDTO.ChangePricesParamsDTO Params { get; set; }
    }
}
