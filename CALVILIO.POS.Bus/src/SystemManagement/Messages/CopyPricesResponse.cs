/*
 * Response message holding the resulting prices in Result; it has the same shape as
 * ChangePricesResponse and starts with an empty array.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CopyPricesResponse : PosMessages.AbstractMessage
    {
        public CopyPricesResponse()
        {
            // default values
            Result = new PosDTO.ProductPriceForEditionDTO[0];
        }

        public PosDTO.ProductPriceForEditionDTO[] Result { get; set; }
    }   
}
