/*
 * Requests the time frames of one group, chosen by TimeFrameGroupId, and returns them as an array
 * of TimeFrameDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTimeFramesRequest : AbstractMessage
    {
        public GetTimeFramesRequest()
        {
            // An int cannot be null, so 0 is what the request carries when no group id is set.
            TimeFrameGroupId = 0;
        }
        public int TimeFrameGroupId { get; set; }
    }

    [TypeScriptMessage]
    public class GetTimeFramesResponse : AbstractMessage
    {
        public GetTimeFramesResponse()
        {
            // Starts empty rather than null, so a response with no time frames still gives Length
            // 0.
            TimeFrames = new TimeFrameDTO[] { };
        }

        public TimeFrameDTO[] TimeFrames { get; set; }
    }
}
