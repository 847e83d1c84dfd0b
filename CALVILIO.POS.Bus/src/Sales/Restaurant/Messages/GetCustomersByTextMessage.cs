/*
 * Request/response pair for a text search over customers, returning customer summaries in an array
 * that starts empty. Besides the search text, the request has three optional filters: a cap on
 * results, a point of sale and a customer type. All three are null by default.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetCustomersByTextRequest : AbstractMessage
{
    public GetCustomersByTextRequest()
    {
        Criteria = "";
        MaxResults = null;
        PosId = null;
        FilterByCustomerTypeId = null;
    }

    public string Criteria { get; set; }
    public int? MaxResults { get; set; }
    public int? PosId { get; set; }
    public int? FilterByCustomerTypeId { get; set; }
}

[TypeScriptMessage]
public class GetCustomersByTextResponse : AbstractMessage
{
    public GetCustomersByTextResponse()
    {
        Customers = new CustomerInListDTO[] { };
    }
    
    public CustomerInListDTO[] Customers { get; set; }
}
