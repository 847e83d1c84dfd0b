/*
 * Response message returning the summary as EntitySummaryDTO items. The PosDTO alias here points
 * at the Hub DTOs namespace, not SystemManagement. Summary starts empty.
 */
using PosDTO = CALVILIO.POS.Bus.Hub.DTOs;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetScaleCounterDataSummaryResponse : PosMessages.AbstractMessage
    {
        public GetScaleCounterDataSummaryResponse()
        {
            // default values
            Summary = new PosDTO.EntitySummaryDTO[0];
        }
        
        public PosDTO.EntitySummaryDTO[] Summary { get; set; }
    }
}
