/*
 * Response message carrying a single SizesAndColorsDTO rather than an array; the constructor
 * creates it, so SizesAndColors is never null on a fresh instance.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSizesAndColorsResponse : PosMessages.AbstractMessage
    {
        public GetSizesAndColorsResponse()
        {
            // default values
            SizesAndColors = new PosDTO.SizesAndColorsDTO();            
        }

        public PosDTO.SizesAndColorsDTO SizesAndColors { get; set; }
    }
}
