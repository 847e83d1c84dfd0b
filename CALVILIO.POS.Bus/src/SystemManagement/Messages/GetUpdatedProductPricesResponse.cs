/*
 * Response message listing UpdatedProductPriceDTO items in Products, which starts as an empty
 * array, so an unset response carries no products rather than null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetUpdatedProductPricesResponse : PosMessages.AbstractMessage
    {
        public GetUpdatedProductPricesResponse()
        {
            // default values
            Products = new PosDTO.UpdatedProductPriceDTO[0];
        }

        public PosDTO.UpdatedProductPriceDTO[] Products { get; set; }
    }
}
