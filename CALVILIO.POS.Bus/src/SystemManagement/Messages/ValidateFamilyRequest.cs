using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Blocking request carrying the family to check before saving.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class ValidateFamilyRequest : ValidateRequest<FamilyForEditionDTO>
{
    /// <summary>
    /// Data defaults to an empty DTO; the sender replaces it.
    /// </summary>
    public ValidateFamilyRequest()
    {
        // Casting for exclude this property of typescript message generation
        Data = new FamilyForEditionDTO();
    }
    
    /// <summary>
    /// Family to validate.
    /// </summary>
    public override FamilyForEditionDTO Data { get; set; }
}
