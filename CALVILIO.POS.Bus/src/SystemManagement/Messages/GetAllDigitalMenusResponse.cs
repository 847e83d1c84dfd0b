using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to get all digital menus.
/// </summary>
[TypeScriptMessage]
public class GetAllDigitalMenusResponse : GetAllResponse<DigitalMenuInListDTO>
{
    /// <summary>
    /// Starts with an empty array, not null, so callers can enumerate the list even when no digital
    /// menus exist.
    /// </summary>
    public GetAllDigitalMenusResponse()
    {
        // Casting for exclude this property of typescript message generation
        All = new DigitalMenuInListDTO[0];
    }

    /// <summary>
    /// Overridden here so the element type is concrete for message generation.
    /// </summary>
    public override DigitalMenuInListDTO[] All { get; set; }
}
