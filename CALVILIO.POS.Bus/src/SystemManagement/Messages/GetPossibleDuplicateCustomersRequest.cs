/*
 * Sends a whole customer edition DTO to be checked for likely duplicates; Customer starts as a new
 * empty DTO and the request is flagged IsBlocking.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
[TypeScriptMessage(IsBlocking = true)]
public class GetPossibleDuplicateCustomersRequest : AbstractMessage
{
    public GetPossibleDuplicateCustomersRequest()
    {
        Customer = new CustomerForEditionDTO();
    }
    public CustomerForEditionDTO Customer { get; set; }
}
