/*
 * Get-all request and response over ActionDisplayProfileInListDTO; the request, marked IsBlocking
 * = true, adds no members.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class GetAllActionDisplayProfilesRequest : GetAllRequest<ActionDisplayProfileInListDTO>
    {
    }

    [TypeScriptMessage]
    public class GetAllActionDisplayProfilesResponse : GetAllResponse<ActionDisplayProfileInListDTO>
    {
        public GetAllActionDisplayProfilesResponse()
        {
            // Starts All as an empty array so callers can iterate it before it is assigned.
            All = new ActionDisplayProfileInListDTO[0];
        }

        public override ActionDisplayProfileInListDTO[] All { get; set; }
    }
}
