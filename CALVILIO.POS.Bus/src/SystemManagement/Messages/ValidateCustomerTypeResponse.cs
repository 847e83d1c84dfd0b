using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response containing the validation result for a customer type
/// </summary>
[TypeScriptMessage]
public class ValidateCustomerTypeResponse : ValidateResponse<CustomerTypeForEditionDTO>
{
    /// <summary>
    /// Starts with an empty notification so a handler or client reading the result never meets a
    /// null before validation runs.
    /// </summary>
    public ValidateCustomerTypeResponse()
    {
        Notification = new NotificationDTO();
    }

    /// <summary>
    /// Notification containing validation errors or warnings
    /// </summary>
    public override NotificationDTO Notification { get; set; }
}
