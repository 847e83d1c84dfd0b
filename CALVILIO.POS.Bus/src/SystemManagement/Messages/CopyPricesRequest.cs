/*
 * Request message carrying product prices and a CopyPricesParamsDTO; the constructor fills both,
 * so neither is null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    /// <summary>
    /// Flagged blocking through IsBlocking, as ChangePricesRequest is.
    /// </summary>
    [TypeScriptMessage(IsBlocking = true)]
    public class CopyPricesRequest : PosMessages.AbstractMessage
    {
        public CopyPricesRequest()
        {
            // default values
            Prices = new PosDTO.ProductPriceForEditionDTO[0];
            Params = new PosDTO.CopyPricesParamsDTO();
        }

        public PosDTO.ProductPriceForEditionDTO[] Prices { get; set; }
        public PosDTO.CopyPricesParamsDTO Params { get; set; }
    }
}
