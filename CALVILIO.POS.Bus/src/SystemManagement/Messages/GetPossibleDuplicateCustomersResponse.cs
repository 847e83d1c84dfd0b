/*
 * Returns possible duplicate customers as list DTOs; Customers begins as the shared empty array,
 * so a fresh response reads as zero entries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPossibleDuplicateCustomersResponse : AbstractMessage
{
    public GetPossibleDuplicateCustomersResponse()
    {
        Customers = Array.Empty<CustomerInListDTO>();
    }

    public CustomerInListDTO[] Customers { get; set; }
}
