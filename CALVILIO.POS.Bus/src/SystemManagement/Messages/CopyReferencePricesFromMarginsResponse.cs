/*
 * Response message returning margins in the same ProductMarginForEditionDTO form the request sent;
 * Margins starts as an empty array, so it is never null on a new instance.
 */
using PosAsyncDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CopyReferencePricesFromMarginsResponse : PosMessages.AbstractMessage
    {
        public CopyReferencePricesFromMarginsResponse()
        {
            Margins = new PosAsyncDTO.ProductMarginForEditionDTO[0];
        }

        public PosAsyncDTO.ProductMarginForEditionDTO[] Margins { get; set; }
    }
}
