/*
 * Summarises a working period for list views, with the workplace, user and user profile as plain
 * strings.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

[TypeScriptMessage]
public class WorkingPeriodInListDTO : IWithIdentity
{
    public WorkingPeriodInListDTO()
    {
        Id = 0;
        Workplace = string.Empty;
        User = string.Empty;
        // The business day and the clock-in time both start at DateTime.MinValue.
        BusinessDay = DateTime.MinValue;
        In = DateTime.MinValue;
        // Out and WorkedHours are nullable and start null, unlike In, which always holds a
        // DateTime value.
        Out = null;
        WorkedHours = null;
        UserProfile = string.Empty;
    }

    public int Id { get; set; }
    public string Workplace { get; set; }
    public string User { get; set; }
    public DateTime BusinessDay { get; set; }
    public DateTime In { get; set; }
    public DateTime? Out { get; set; }
    public decimal? WorkedHours { get; set; }
    public string UserProfile { get; set; }
}
