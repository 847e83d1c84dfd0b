/*
 * Request message naming one scale counter by id and flagged IsBlocking on its attribute;
 * ScaleCounterId starts at 0.
 */
using System;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetScaleCounterDataSummaryRequest : PosMessages.AbstractMessage
    {
        public GetScaleCounterDataSummaryRequest()
        {
            // default values
            ScaleCounterId = 0;
        }

        public Int32 ScaleCounterId { get; set; }
    }
}
