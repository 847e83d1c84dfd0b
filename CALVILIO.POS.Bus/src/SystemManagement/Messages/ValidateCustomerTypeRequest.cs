using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to validate a customer type before saving.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class ValidateCustomerTypeRequest : ValidateRequest<CustomerTypeForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ValidateCustomerTypeRequest"/> class.
    /// </summary>
    public ValidateCustomerTypeRequest()
    {
        // Casting for exclude this property of typescript message generation
        Data = new CustomerTypeForEditionDTO();
    }
    
    /// <summary>
    ///  Data containing the customer type
    /// </summary>
    public override CustomerTypeForEditionDTO Data { get; set; }
}
