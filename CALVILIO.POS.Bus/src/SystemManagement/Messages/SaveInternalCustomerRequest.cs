using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Save internal customer by user
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class SaveInternalCustomerRequest : SaveRequest<InternalCustomerForEditionDTO>
{
    /// <summary>
    /// Data defaults to an empty DTO; the sender replaces it with the customer being saved.
    /// </summary>
    public SaveInternalCustomerRequest()
    {
        // Casting for exclude this property of typescript message generation
        Data = new InternalCustomerForEditionDTO();
    }
    
    /// <summary>
    /// Internal customer to save, overridden so it is concrete.
    /// </summary>
    public override InternalCustomerForEditionDTO Data { get; set; }
}
