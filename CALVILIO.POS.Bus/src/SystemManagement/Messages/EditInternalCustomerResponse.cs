using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response carrying the internal customer loaded for editing.
/// </summary>
[TypeScriptMessage]
public class EditInternalCustomerResponse : EditResponse<InternalCustomerForEditionDTO>
{
    /// <summary>
    /// Data defaults to an empty DTO so it is never null.
    /// </summary>
    public EditInternalCustomerResponse()
    {
        // Casting for exclude this property of typescript message generation
        Data = new InternalCustomerForEditionDTO();
    }
    
    /// <summary>
    /// Overridden so the payload type is concrete.
    /// </summary>
    public override InternalCustomerForEditionDTO Data { get; set; }
}
