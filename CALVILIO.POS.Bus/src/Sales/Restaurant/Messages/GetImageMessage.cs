/*
 * Request/response pair that fetches one image by Guid. Like the customer display image request it
 * implements IHubClientToHubMessage, but neither class here has the TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

public class GetImageRequest : AbstractMessage, IHubClientToHubMessage
{
    public GetImageRequest()
    {
        ImageId = Guid.Empty;
    }

    public Guid ImageId { get; set; }
}

public class GetImageResponse : AbstractMessage
{
    public GetImageResponse()
    {
        Image = new ImageDTO();
    }

    public ImageDTO Image { get; set; }
}
