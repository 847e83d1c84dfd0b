using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response to a request to edit a customer type.
/// </summary>
[TypeScriptMessage]
public class EditCustomerTypeResponse : EditResponse<CustomerTypeForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="EditCustomerTypeResponse"/> class with default values.
    /// </summary>
    public EditCustomerTypeResponse()
    {
        // Casting for exclude this property of typescript message generation
        Data = new CustomerTypeForEditionDTO();
    }
    
    /// <summary>
    /// Data containing the customer type
    /// </summary>
    public override CustomerTypeForEditionDTO Data { get; set; }
}
