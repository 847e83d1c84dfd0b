using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response containing the Excel file with the card's resources.
/// </summary>
[TypeScriptMessage]
public class ExportDigitalMenuResourcesResponse : AbstractMessage
{
    /// <summary>
    /// Starts as an empty byte array so the response never carries a null file.
    /// </summary>
    public ExportDigitalMenuResourcesResponse()
    {
        Data = new byte[0];
    }
    
    /// <summary>
    /// The generated Excel file containing the menu's resources.
    /// </summary>
    public byte[] Data { get; set; }
}
