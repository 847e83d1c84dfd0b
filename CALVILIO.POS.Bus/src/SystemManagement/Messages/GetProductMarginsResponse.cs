/*
 * Response message returning ProductMarginForEditionDTO items, the same type that
 * SetProductMarginsRequest sends; Margins starts as an empty array.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetProductMarginsResponse : PosMessages.AbstractMessage
    {
        public GetProductMarginsResponse()
        {
            Margins = new PosDTO.ProductMarginForEditionDTO[0];
        }

        public PosDTO.ProductMarginForEditionDTO[] Margins { get; set; }
    }
}
