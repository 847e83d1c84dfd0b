/*
 * Answer to a take-out order search. It wraps a SearchTakeOutOrderResultDTO that is created in the
 * constructor, so Result is not null on a new response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

[TypeScriptMessage]
public class SearchTakeOutOrderResponse : AbstractMessage
{
    public SearchTakeOutOrderResponse()
    {
        Result = new SearchTakeOutOrderResultDTO();
    }

    public SearchTakeOutOrderResultDTO Result { get; set; }
}
