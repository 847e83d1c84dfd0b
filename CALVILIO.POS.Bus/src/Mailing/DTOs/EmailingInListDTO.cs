using CALVILIO.Common;
using CALVILIO.POS.Common.Mailing;

namespace CALVILIO.POS.Bus.Mailing.DTOs;

/// <summary>
/// Short account view for lists; User, Password, Port and EnableSsl are left out.
/// </summary>
public class EmailAccountInListDTO : IWithIdentity
{
    public EmailAccountInListDTO()
    {
        Id = 0;
        Address = "";
        Smtp = "";
        Name = "";
    }
    
    /// <summary>
    /// Gets or sets the value of Id.
    /// </summary>
    public int Id { get; set; }
    
    /// <summary>
    /// Gets or sets the value of Name.
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// Gets or sets the value of Address.
    /// </summary>
    public string Address { get; set; }
    
    /// <summary>
    /// Gets or sets the value of Smtp.
    /// </summary>
    public string Smtp { get; set; }
}

/// <summary>
/// Row for a list of emailings; a new row is Pending and has no dates.
/// </summary>
public class EmailingInListDTO : IWithIdentity
{
    public EmailingInListDTO()
    {
        Id = 0;
        Subject = "";
        // Both dates are nullable and start null.
        StartDate = null;
        EndDate = null;
        State = EmailingState.Unscheduled;
    }
    /// <summary>
    /// Gets or sets the value of Id.
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// Gets or sets the value of Subject.
    /// </summary>
    public string Subject { get; set; }

    /// <summary>
    /// Gets or sets the value of StartDate.
    /// </summary>
    public DateTime? StartDate { get; set; }

    /// <summary>
    /// Gets or sets the value of EndDate.
    /// </summary>
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// Gets or sets the value of State (Estado).
    /// </summary>
    public EmailingState State { get; set; }
}
