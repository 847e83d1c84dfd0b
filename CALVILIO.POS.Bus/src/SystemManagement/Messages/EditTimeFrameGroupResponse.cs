/*
 * Edit response for a time frame group. Data starts as a new TimeFrameGroupForEditionDTO, so a
 * fresh response carries an empty object rather than null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditTimeFrameGroupResponse : EditResponse<TimeFrameGroupForEditionDTO>
    {
        public EditTimeFrameGroupResponse() { Data = new TimeFrameGroupForEditionDTO(); }

        public override TimeFrameGroupForEditionDTO Data { get; set; }
    }
}
