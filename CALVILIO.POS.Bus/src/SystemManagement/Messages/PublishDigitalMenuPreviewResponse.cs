using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response containing the result of digital menu preview publication
/// </summary>
[TypeScriptMessage]
public class PublishDigitalMenuPreviewResponse : AbstractMessage
{
    /// <summary>
    /// Defaults describe a failure with no message and no link until the handler sets them.
    /// </summary>
    public PublishDigitalMenuPreviewResponse()
    {
        // Only a true value means PreviewUrl should be read.
        Success = false;
        ErrorMsg = "";
        // Empty until publication succeeds.
        PreviewUrl = "";
    }
    
    /// <summary>
    /// Indicates if the preview publication was successful
    /// </summary>
    public bool Success { get; set; }
    
    /// <summary>
    /// Error message if publication failed
    /// </summary>
    public string ErrorMsg { get; set; }
    
    /// <summary>
    /// Preview URL if publication was successful
    /// </summary>
    public string PreviewUrl { get; set; }
}
