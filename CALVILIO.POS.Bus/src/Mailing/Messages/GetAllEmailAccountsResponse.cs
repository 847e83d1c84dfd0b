/*
 * Reply to GetAllEmailAccountsRequest; the overridden All starts as an empty array, so a reply
 * with no accounts has zero items rather than null.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class GetAllEmailAccountsResponse : GetAllResponse<EmailAccountInListDTO>
    {
        public GetAllEmailAccountsResponse() : base()
        {
            All = new EmailAccountInListDTO[0];
        }

        public override EmailAccountInListDTO[] All { get; set; }
    }
}
