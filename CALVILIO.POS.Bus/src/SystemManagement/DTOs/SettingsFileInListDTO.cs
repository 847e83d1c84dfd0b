/*
 * Lists a settings file by Id and name only; these start at zero and empty.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SettingsFileInListDTO : IWithIdentity
{
    public SettingsFileInListDTO()
    {
        Id = 0;
        Name = string.Empty;
    }

    public int Id { get; set; }
    public string Name { get; set; }
}
