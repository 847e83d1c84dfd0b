/*
 * Response to an edit request for a major group; Data holds one MajorGroupForEditionDTO, which the
 * constructor presets to an empty instance so it starts non-null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessageAttribute]
    public class EditMajorGroupResponse : EditResponse<MajorGroupForEditionDTO>
    {
        public EditMajorGroupResponse()
        {
            Data = new MajorGroupForEditionDTO();
        }

        public override MajorGroupForEditionDTO Data { get; set; }
    }
}
