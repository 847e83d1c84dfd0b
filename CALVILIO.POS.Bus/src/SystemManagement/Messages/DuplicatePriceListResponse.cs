/*
 * Declares the price list duplicate response; its constructor gives Data a new
 * PriceListForEditionDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicatePriceListResponse : DuplicateResponse<PriceListForEditionDTO>
{
  public DuplicatePriceListResponse()
  {
    Data = new PriceListForEditionDTO();
  }

  public override PriceListForEditionDTO Data { get; set; }
}
