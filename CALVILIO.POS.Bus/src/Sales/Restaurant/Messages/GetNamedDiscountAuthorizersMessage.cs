/*
 * Request/response pair that lists the named discount authorizers for one discount id, which
 * defaults to 0. Users come back as AvailableUserDTO entries in an array that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetNamedDiscountAuthorizersRequest : AbstractMessage
{
    public GetNamedDiscountAuthorizersRequest()
    {
        DiscountId = 0;
    }
    
    public int DiscountId { get; set; }
}

[TypeScriptMessage]
public class GetNamedDiscountAuthorizersResponse : AbstractMessage
{
    public GetNamedDiscountAuthorizersResponse()
    {
        Users = new AvailableUserDTO[] { };
    }
    
    public AvailableUserDTO[] Users { get; set; }
}
