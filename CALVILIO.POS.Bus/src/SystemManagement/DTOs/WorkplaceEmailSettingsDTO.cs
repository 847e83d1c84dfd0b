/*
 * Holds the footer text used in a workplace's emails, starting empty.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

[TypeScriptMessage]
public class WorkplaceEmailSettingsDTO
{
    public WorkplaceEmailSettingsDTO()
    {
        Footer = "";
    }

    public string Footer { get; set; }
}
