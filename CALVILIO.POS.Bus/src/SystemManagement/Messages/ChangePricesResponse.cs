/*
 * Response message returning the changed prices in Result as ProductPriceForEditionDTO items, the
 * same element type the request sends in Prices; Result starts as an empty array rather than null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ChangePricesResponse : PosMessages.AbstractMessage
    {
        public ChangePricesResponse()
        {
            // default values
            Result = new PosDTO.ProductPriceForEditionDTO[0];
        }

        public PosDTO.ProductPriceForEditionDTO[] Result { get; set; }
    }   
}
