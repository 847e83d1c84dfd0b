/*
 * Save response typed on TimeFrameGroupForEditionDTO; it declares nothing beyond the SaveResponse
 * base.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class SaveTimeFrameGroupResponse : SaveResponse<TimeFrameGroupForEditionDTO>
    {
        public SaveTimeFrameGroupResponse() { }
    }
}
