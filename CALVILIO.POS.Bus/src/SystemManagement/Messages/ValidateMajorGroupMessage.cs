/*
 * Validation messages for major groups: the request sends a MajorGroupForEditionDTO in Data and
 * the response returns a NotificationDTO, both preset to empty instances so neither starts null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateMajorGroupRequest : ValidateRequest<MajorGroupForEditionDTO>
    {
        public ValidateMajorGroupRequest()
        {
            Data = new MajorGroupForEditionDTO();
        }

        public override MajorGroupForEditionDTO Data { get; set; }
    }

    [TypeScriptMessageAttribute]
    public class ValidateMajorGroupResponse : ValidateResponse<MajorGroupForEditionDTO>
    {
        public ValidateMajorGroupResponse()
        {
            Notification = new NotificationDTO();
        }

        public override NotificationDTO Notification { get; set; }
    }
}
