using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Response containing the publish status of the digital menus.
/// </summary>
[TypeScriptMessage]
public class GetSmartMenuPublishStatusResponse : AbstractMessage
{
    /// <summary>
    /// Status starts as an empty DTO so callers reading it never meet a null when nothing is
    /// reported.
    /// </summary>
    public GetSmartMenuPublishStatusResponse()
    {
        PublishStatus = new SmartMenuPublishStatusDTO();
    }

    /// <summary>
    /// The publish status DTO containing information about the publication.
    /// </summary>
    public SmartMenuPublishStatusDTO PublishStatus { get; set; }
}
