/*
 * Entity holding an email and password pair for an account. The email is fixed once constructed,
 * while the password can be replaced through its setter. ToString shows only the Id and the email.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class MyAgoraAccount : Entity<MyAgoraAccount>
    {
        private string email;
        private string password;


        public MyAgoraAccount()
        {
            email = string.Empty;
            password = string.Empty;
        }

        public MyAgoraAccount(string email, string password)
        {
            // Only null is rejected, so empty strings pass, and the parameterless constructor uses
            // empty strings for both.
            Check.Require(email != null, "El email no puede ser nulo");
            Check.Require(password != null, "La contraseña no puede ser nulo");

            this.email = email;
            this.password = password;
        }

        public virtual string Email
        {
            get { return email; }
        }

        public virtual string Password
        {
            get { return password; }
            set { password = value; }
        }

        public override string ToString()
        {
            return string.Format("Cuenta My Ágora/{0}: {1}", Id, Email);
        }
    }
}
