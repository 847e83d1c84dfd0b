/*
 * Save request for a time frame group; its attribute sets IsBlocking to true. Data starts as a new
 * TimeFrameGroupForEditionDTO, so the payload is non-null before the caller fills it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveTimeFrameGroupRequest : SaveRequest<TimeFrameGroupForEditionDTO>
    {
        public SaveTimeFrameGroupRequest() { Data = new TimeFrameGroupForEditionDTO(); }

        public override TimeFrameGroupForEditionDTO Data { get; set; }
    }
}
