/*
 * Groups several users with one profile in a single payload, and the constructor makes both start
 * empty rather than null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class MultipleUserProfileEditionDTO
    {
        public MultipleUserProfileEditionDTO()
        {
            Users = [];
            Profile = new UserProfileInListDTO();
        }
        
        public UserForEditionDTO[] Users { get; set; }

        public UserProfileInListDTO Profile { get; set; }
    }
}
