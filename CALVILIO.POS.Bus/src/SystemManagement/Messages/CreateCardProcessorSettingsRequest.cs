using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Asks for a new card-processor settings file of the chosen processor type.
/// </summary>
[TypeScriptMessage]
public class CreateCardProcessorSettingsRequest : CreateRequest<SettingsFileForEditionDTO>
{
    public CreateCardProcessorSettingsRequest()
    {
        // ProcessorType starts empty until the view supplies a selection.
        ProcessorType = "";
    }

    /// <summary>
    /// Identifies the selected Card Processor Type in the View.
    /// </summary>
    public string ProcessorType { get; set; }
}
