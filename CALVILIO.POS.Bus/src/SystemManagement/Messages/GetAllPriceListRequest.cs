/*
 * Declares the blocking request message that asks for every price list, typed to
 * PriceListInListDTO.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllPriceListRequest : GetAllRequest<PriceListInListDTO>
{
    public GetAllPriceListRequest()
    {
    }
}
