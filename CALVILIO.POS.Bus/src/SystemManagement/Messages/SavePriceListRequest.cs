/*
 * Declares the price list save request, marked IsBlocking; its constructor gives Data a new
 * PriceListForEditionDTO, so a fresh request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SavePriceListRequest : SaveRequest<PriceListForEditionDTO>
{
  public SavePriceListRequest()
  {
    Data = new PriceListForEditionDTO();
  }

  public override PriceListForEditionDTO Data { get; set; }
}
