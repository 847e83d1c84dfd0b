/*
 * Reply with the user found for a card number; User starts as an empty AvailableUserDTO, never
 * null.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class GetUserByCardNumberResponse : AbstractMessage
    {
        public GetUserByCardNumberResponse()
        {
            User = new AvailableUserDTO();
        }

        public AvailableUserDTO User { get; set; }
    }
}
