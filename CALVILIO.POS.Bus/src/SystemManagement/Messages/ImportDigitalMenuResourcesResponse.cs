using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to import the card's resources from an Excel file
/// </summary>
[TypeScriptMessage]
public class ImportDigitalMenuResourcesResponse : AbstractMessage
{
    public ImportDigitalMenuResourcesResponse()
    {
        // Empty means no import error was reported; Data starts empty so it is never null.
        ErrorMessage = string.Empty;
        // Holds the resources after the import has been applied.
        Data = new DigitalMenuResourcesForEditionDTO();
    }
    
    /// <summary>
    /// Possible error message generated during the import of the Excel file
    /// </summary>
    public string ErrorMessage { get; set; }

    /// <summary>
    /// Data containing the updated information of the resources
    /// </summary>
    public DigitalMenuResourcesForEditionDTO Data { get; set; }
}
