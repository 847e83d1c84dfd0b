/*
 * Holds an email and password for a user registration, both starting as empty strings rather than
 * null.
 */
namespace CALVILIO.POS.Infrastructure.Proxies
{
    public class UserRegistration
    {
        public UserRegistration()
        {
            Email = "";
            Password = "";
        }

        public string Email { get; set; }
        public string Password { get; set; }
    }
}
