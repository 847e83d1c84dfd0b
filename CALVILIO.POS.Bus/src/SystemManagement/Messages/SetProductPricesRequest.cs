/*
 * Request message sending ProductPriceForEditionDTO items in ProductPrices, flagged IsBlocking;
 * unlike the change and copy requests, it carries no parameters object.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class SetProductPricesRequest : PosMessages.AbstractMessage
    {
        public SetProductPricesRequest()
        {
            ProductPrices = new PosDTO.ProductPriceForEditionDTO[0];
        }

        public PosDTO.ProductPriceForEditionDTO[] ProductPrices { get; set; }
    }
}
