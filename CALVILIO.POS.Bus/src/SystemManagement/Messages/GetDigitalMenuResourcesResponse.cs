using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response containing the available languages and translations
/// </summary>
[TypeScriptMessage]
public class GetDigitalMenuResourcesResponse : AbstractMessage
{
    /// <summary>
    /// Data starts as an empty DTO so a reader never meets a null when no resources exist.
    /// </summary>
    public GetDigitalMenuResourcesResponse()
    {
        Data = new DigitalMenuResourcesForEditionDTO();
    }

    /// <summary>
    /// Data containing the list of languages of the operators and its translations
    /// </summary>
    public DigitalMenuResourcesForEditionDTO Data { get; set; }
}
