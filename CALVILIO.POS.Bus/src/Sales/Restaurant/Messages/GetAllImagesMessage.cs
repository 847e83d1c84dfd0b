/*
 * Request/response pair that fetches all images into an array, which starts empty. The size limit
 * is optional and starts null. Neither class has the TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

public class GetAllImagesRequest : AbstractMessage
{
    public GetAllImagesRequest()
    {
        MaxImageSize = null;
    }

    public long? MaxImageSize { get; set; }
}

public class GetAllImagesResponse : AbstractMessage
{
    public GetAllImagesResponse()
    {
        Images = new ImageDTO[] { };
    }

    public ImageDTO[] Images { get; set; }
}
