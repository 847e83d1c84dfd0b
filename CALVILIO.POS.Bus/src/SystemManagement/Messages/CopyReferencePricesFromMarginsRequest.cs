/*
 * Request message with product margins and an optional sale format role. The PosAsyncDTO alias
 * points at the same SystemManagement DTOs namespace as the PosDTO alias used elsewhere.
 */
using PosAsyncDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosCommonRestaurant = CALVILIO.POS.Common.Restaurant;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CopyReferencePricesFromMarginsRequest : PosMessages.AbstractMessage
    {
        public CopyReferencePricesFromMarginsRequest()
        {
            Margins = new PosAsyncDTO.ProductMarginForEditionDTO[0];
            // Role is nullable and starts null, so a receiver gets a role only when the sender
            // assigns one.
            Role = null;
        }

        public PosAsyncDTO.ProductMarginForEditionDTO[] Margins { get; set; }
        public PosCommonRestaurant.SaleFormatRole? Role { get; set; }
    }
}
