/*
 * Holds one working period being edited: business day, user, clock-in and clock-out, plus the
 * users and points of sale to choose from.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

[TypeScriptMessage]
public class WorkingPeriodForEditionDTO
{
    public WorkingPeriodForEditionDTO()
    {
        Id = 0;
        BusinessDay = DateTime.MinValue;
        User = new UserInListDTO();
        In = new ClockingDTO();
        Out = new ClockingDTO();
    }

    public int Id { get; set; }
    public DateTime BusinessDay { get; set; }
    public UserInListDTO User { get; set; }
    public ClockingDTO In { get; set; }
    public ClockingDTO Out { get; set; }
    /// <summary>
    /// These two lists are not set by the constructor, so they start null.
    /// </summary>
    public UserInListDTO[] ExistingUsers { get; set; }
    public PosInListDTO[] ExistingPos { get; set; }
}
