/*
 * Declares the price list create response; its constructor gives Data a new
 * PriceListForEditionDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreatePriceListResponse : CreateResponse<PriceListForEditionDTO>
{
  public CreatePriceListResponse()
  {
    Data = new PriceListForEditionDTO();
  }

  public override PriceListForEditionDTO Data { get; set; }
}
