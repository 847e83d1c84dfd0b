/*
 * Request to validate an internal customer, sending its InternalCustomerForEditionDTO in Data, and
 * marked as blocking.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateInternalCustomerRequest : ValidateRequest<InternalCustomerForEditionDTO>
{
    public ValidateInternalCustomerRequest()
    {
        // Casting for exclude this property of typescript message generation
        Data = new InternalCustomerForEditionDTO();
    }
    
    /// <summary>
    /// Redeclared with the concrete DTO type, and set to an empty one by the constructor.
    /// </summary>
    public override InternalCustomerForEditionDTO Data { get; set; }
}
