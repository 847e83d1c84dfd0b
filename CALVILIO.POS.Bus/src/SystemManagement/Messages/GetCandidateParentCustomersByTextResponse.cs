/*
 * Returns candidate parent customers as list DTOs; Customers starts as the shared empty array, so
 * a fresh response holds zero items, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetCandidateParentCustomersByTextResponse : AbstractMessage
{
    public GetCandidateParentCustomersByTextResponse()
    {
        Customers = Array.Empty<CustomerInListDTO>();
    }

    public CustomerInListDTO[] Customers { get; set; }
}
