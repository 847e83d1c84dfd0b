/*
 * Response message returning PriceListInListDTO items in AvailablePriceLists; the constructor sets
 * an empty array, so a reply with no lists still holds one.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetSaleCenterAvailablePriceListsResponse : AbstractMessage
{
    public GetSaleCenterAvailablePriceListsResponse()
    {
        AvailablePriceLists = [];
    }

    public PriceListInListDTO[] AvailablePriceLists { get; set; }
}
