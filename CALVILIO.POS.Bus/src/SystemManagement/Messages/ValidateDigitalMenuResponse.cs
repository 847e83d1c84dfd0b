using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response containing the validation result for a digital menu, including any validation errors.
/// </summary>
[TypeScriptMessage]
public class ValidateDigitalMenuResponse : ValidateResponse<DigitalMenuForEditionDTO>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ValidateDigitalMenuResponse"/> class.
    /// </summary>
    public ValidateDigitalMenuResponse()
    {
        // Starts empty so the response carries a usable notification even when validation reports
        // nothing.
        Notification = new NotificationDTO();
    }

    /// <summary>
    /// Validation notification containing any errors or warnings.
    /// </summary>
    public override NotificationDTO Notification { get; set; }
}
