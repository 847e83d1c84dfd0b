/*
 * Request for all emailings as EmailingInListDTO items; it adds nothing to the GetAllRequest base.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetAllEmailingsRequest : GetAllRequest<EmailingInListDTO>
    {
        public GetAllEmailingsRequest()
        {
        }
    }
}
