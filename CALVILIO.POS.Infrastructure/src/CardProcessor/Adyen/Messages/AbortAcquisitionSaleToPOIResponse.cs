/*
 * Reply body for an abort-acquisition (EnableService) request: the POIMessage header plus
 * EnableServiceResponse, whose ResponseData carries the result. Both levels are created in the
 * constructors, so the result strings start empty.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AbortAcquisitionSaleToPOIResponse : POIMessage
{
    public EnableServiceResponseData EnableServiceResponse;

    public AbortAcquisitionSaleToPOIResponse()
    {
        EnableServiceResponse = new EnableServiceResponseData();
    }
}

public class EnableServiceResponseData
{
    public ResponseData Response;

    public EnableServiceResponseData()
    {
        Response = new ResponseData();
    }
}
