/*
 * Pairs one user with that user's fingerprint strings; Fingerprints starts as an empty array, so a
 * user with none sends an empty list rather than null.
 */
namespace CALVILIO.POS.Bus.Security.DTOs
{
    public class UserFingerprintDTO
    {
        public UserFingerprintDTO()
        {
            UserId = 0;
            UserName = "";
            Fingerprints = new string[0];
        }

        public int UserId { get; set; }

        public string UserName { get; set; }

        public string[] Fingerprints { get; set; }
    }
}
