/*
 * Request to publish a preview of a digital menu, sending the whole DigitalMenuForEditionDTO in
 * Data.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

/// <summary>
/// Request to publish a digital menu preview
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class PublishDigitalMenuPreviewRequest : AbstractMessage
{
    public PublishDigitalMenuPreviewRequest()
    {
        // Data starts as an empty DTO, so it is not null until set.
        Data = new DigitalMenuForEditionDTO();
    }
    
    public DigitalMenuForEditionDTO Data { get; set; }
}
