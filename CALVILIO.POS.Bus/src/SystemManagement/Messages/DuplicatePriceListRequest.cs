/*
 * Declares the price list duplicate request, typed on PriceListForEditionDTO; its constructor sets
 * Id to 0 until the caller names the source record.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicatePriceListRequest : DuplicateRequest<PriceListForEditionDTO>
{
  public DuplicatePriceListRequest()
  {
    Id = 0;
  }

  public override int Id { get; set; }
}
