using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Editing payload for an account: Id 0 marks a new account; an existing account only changes
    /// its password.
    /// </summary>
    public class MyAgoraAccountForEditionDTO : IWithIdentity
    {
        public MyAgoraAccountForEditionDTO()
        {
            Id = 0;
            Email = string.Empty;
            Password = string.Empty;
        }

        public int Id { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
