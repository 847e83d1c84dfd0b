/*
 * Response message deriving from GetAllByUserResponse, overriding All with an
 * EmailAccountInListDTO array that the constructor sets to empty instead of null.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetEmailAccountsByUserResponse : GetAllByUserResponse<EmailAccountInListDTO>
{
    public GetEmailAccountsByUserResponse()
    {
        All = [];
    }

    public override EmailAccountInListDTO[] All { get; set; }
}
