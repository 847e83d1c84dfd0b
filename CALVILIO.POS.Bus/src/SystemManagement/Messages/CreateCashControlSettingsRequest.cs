using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Asks for a new cash-control settings file of the chosen machine type.
/// </summary>
[TypeScriptMessage]
public class CreateCashControlSettingsRequest : CreateRequest<SettingsFileForEditionDTO>
{
    public CreateCashControlSettingsRequest()
    {
        // MachineType starts empty until the view supplies a selection.
        MachineType = "";
    }

    /// <summary>
    /// Identifies the selected Cash Control Machine Type in the View.
    /// </summary>
    public string MachineType { get; set; }
}
