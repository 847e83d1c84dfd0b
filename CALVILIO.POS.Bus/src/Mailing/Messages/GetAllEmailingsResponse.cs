/*
 * Reply to GetAllEmailingsRequest; the overridden All starts as an empty array, so no emailings
 * means zero items, not null.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Mailing.Messages
{
    [TypeScriptMessage]
    public class GetAllEmailingsResponse : GetAllResponse<EmailingInListDTO>
    {
        public GetAllEmailingsResponse() : base()
        {
            All = new EmailingInListDTO[0];
        }

        public override EmailingInListDTO[] All { get; set; }
    }
}
