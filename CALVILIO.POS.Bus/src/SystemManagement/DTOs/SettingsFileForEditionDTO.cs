/*
 * Carries a settings file for editing: its name, text content and type. Type defaults to
 * SettingsFileType.CashControl, and both strings start empty.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SettingsFileForEditionDTO
{
    public SettingsFileForEditionDTO()
    {
        Id = 0;
        Name = string.Empty;
        Content = string.Empty;
        Type = SettingsFileType.CashControl;
    }
    public int Id { get; set; } 
    public string Name { get; set; }
    public string Content { get; set; }
    public SettingsFileType Type { get; set; }
}
