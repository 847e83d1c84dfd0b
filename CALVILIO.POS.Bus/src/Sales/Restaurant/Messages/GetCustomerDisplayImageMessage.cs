/*
 * Request/response pair that fetches one image by Guid, which defaults to Guid.Empty. The request
 * also implements IHubClientToHubMessage, which the response does not, and the response returns a
 * single image DTO.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetCustomerDisplayImageRequest : AbstractMessage, IHubClientToHubMessage
{
    public GetCustomerDisplayImageRequest()
    {
        ImageId = Guid.Empty;
    }

    public Guid ImageId { get; set; }
}

[TypeScriptMessage]
public class GetCustomerDisplayImageResponse : AbstractMessage
{
    public GetCustomerDisplayImageResponse()
    {
        Image = new ImageDTO();
    }

    public ImageDTO Image { get; set; }
}
