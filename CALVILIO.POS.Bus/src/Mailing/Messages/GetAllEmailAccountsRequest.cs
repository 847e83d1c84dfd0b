/*
 * Request for all email accounts as EmailAccountInListDTO items; it adds nothing to the
 * GetAllRequest base.
 */
namespace CALVILIO.POS.Bus.Mailing.Messages
{
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetAllEmailAccountsRequest : GetAllRequest<EmailAccountInListDTO>
    {
        public GetAllEmailAccountsRequest()
        {
        }
    }
}
