/*
 * Response message returning ProductMarginForEditionDTO items in Margins, the same element type
 * the matching request sends; Margins starts as an empty array, not null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ChangePricesByMarginsResponse : PosMessages.AbstractMessage
    {
        public ChangePricesByMarginsResponse()
        {
            // default values
            Margins = new PosDTO.ProductMarginForEditionDTO[0];
        }

        public PosDTO.ProductMarginForEditionDTO[] Margins { get; set; }
    }
}
