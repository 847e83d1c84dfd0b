/*
 * Validation request for a time frame group, built on ValidateRequest, with IsBlocking set to
 * true. Data starts as a new TimeFrameGroupForEditionDTO, so it is non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateTimeFrameGroupRequest : ValidateRequest<TimeFrameGroupForEditionDTO>
    {
        public ValidateTimeFrameGroupRequest() { Data = new TimeFrameGroupForEditionDTO(); }

        public override TimeFrameGroupForEditionDTO Data { get; set; }
    }
}
