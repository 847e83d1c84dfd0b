/*
 * Declares the response listing price lists; its constructor sets All to an empty array, so an
 * unfilled response has zero entries, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllPriceListResponse : GetAllResponse<PriceListInListDTO>
{
  public GetAllPriceListResponse()
  {
    All = [];
  }

  public override PriceListInListDTO[] All { get; set; }
}
