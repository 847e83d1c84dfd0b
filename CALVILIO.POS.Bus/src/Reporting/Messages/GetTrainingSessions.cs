/*
 * Requests the training sessions whose close date falls in a range, with a list of POS group ids,
 * and returns them as an array of TrainingSessionDTO.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTrainingSessionsRequest : AbstractMessage
    {
        public GetTrainingSessionsRequest()
        {
            // The default range runs from DateTime.MinValue to DateTime.MaxValue, the widest span
            // two DateTime values can hold.
            FromCloseDate = DateTime.MinValue;
            ToCloseDate = DateTime.MaxValue;
            PosGroupIds = new int[] { };
        }

        public DateTime FromCloseDate { get; set; }
        public DateTime ToCloseDate { get; set; }
        public int[] PosGroupIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetTrainingSessionsResponse : AbstractMessage
    {
        public GetTrainingSessionsResponse()
        {
            // Empty rather than null, so a response with no sessions still gives Length 0.
            Sessions = new TrainingSessionDTO[] { };
        }

        public TrainingSessionDTO[] Sessions { get; set; }
    }
}
