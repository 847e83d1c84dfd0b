/*
 * Lists a user that can be picked at login, with whether a password is needed and a display style.
 * Style starts as a new StyleDTO, so it is non-null on a new instance.
 */
namespace CALVILIO.POS.Bus.Security.DTOs
{
    using Common;
    using Common.DTOs;

    public class AvailableUserDTO : IStylableDTO
    {
        public AvailableUserDTO()
        {
            Id = 0;
            Name = string.Empty;
            RequiresPassword = false;
            Style = new StyleDTO();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public bool RequiresPassword { get; set; }

        public StyleDTO Style { get; set; }
    }
}
