using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.DTOs
{
    /// <summary>
    /// A user as the clocking screen shows it: whether a password is asked and which clocking
    /// permissions the user's profile grants. Style starts as a new instance, never null.
    /// </summary>
    [TypeScriptMessage]
    public class ClockingUserDTO : IStylableDTO
    {
        public ClockingUserDTO()
        {
            Id = 0;
            Name = string.Empty;
            Style = new StyleDTO();
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public bool RequiresPassword { get; set; }

        public bool CanClockingWithPassword { get; set; }

        public bool CanClockingWithCardNumber { get; set; }

        public bool CanModifyClockInDateTime { get; set; }

        public bool CanModifyClockOutDateTime { get; set; }

        public bool ShowInClockings { get; set; }

        public StyleDTO Style { get; set; }
    }
}
