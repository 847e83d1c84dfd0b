using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Save internal supplier by user
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class SaveInternalSupplierRequest : SaveRequest<InternalSupplierForEditionDTO>
{
    /// <summary>
    /// Data defaults to an empty DTO; the sender replaces it with the supplier being saved.
    /// </summary>
    public SaveInternalSupplierRequest()
    {
        // Casting for exclude this property of typescript message generation
        Data = new InternalSupplierForEditionDTO();
    }

    /// <summary>
    /// Internal supplier to save, overridden so it is concrete.
    /// </summary>
    public override InternalSupplierForEditionDTO Data { get; set; }
}
