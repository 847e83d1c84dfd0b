/*
 * Reply listing each user with their fingerprints; Users starts as an empty array, so no users
 * still gives a non-null list.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class GetUsersFingerprintsResponse : AbstractMessage
    {
        public GetUsersFingerprintsResponse()
        {
            Users = new UserFingerprintDTO[] { };
        }

        public UserFingerprintDTO[] Users { get; set; }
    }
}
