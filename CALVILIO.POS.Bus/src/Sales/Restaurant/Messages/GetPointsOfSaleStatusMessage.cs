/*
 * Request/response pair that reports the status of points of sale. The request has no fields, and
 * the response array starts empty through a collection expression.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetPointsOfSaleStatusRequest : AbstractMessage
{
    public GetPointsOfSaleStatusRequest() { }
}

[TypeScriptMessage]
public class GetPointsOfSaleStatusResponse : AbstractMessage
{

    public GetPointsOfSaleStatusResponse()
    {
        PointsOfSale = [];
    }

    public PointOfSaleStatusDTO[] PointsOfSale { get; set; }

}
