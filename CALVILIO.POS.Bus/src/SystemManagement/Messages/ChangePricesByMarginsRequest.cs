/*
 * Request message carrying the product margins to apply together with a
 * ChangePricesByMarginsParamsDTO; the constructor fills both, so neither starts null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    /// <summary>
    /// Unlike ChangePricesRequest, this request is not marked IsBlocking.
    /// </summary>
    [TypeScriptMessage]
    public class ChangePricesByMarginsRequest : PosMessages.AbstractMessage
    {
        public ChangePricesByMarginsRequest()
        {
            // default values
            Margins = new PosDTO.ProductMarginForEditionDTO[0];
            Params = new PosDTO.ChangePricesByMarginsParamsDTO();
        }

        public PosDTO.ProductMarginForEditionDTO[] Margins { get; set; }
        public PosDTO.ChangePricesByMarginsParamsDTO Params { get; set; }
    }
}
