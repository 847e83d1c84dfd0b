/*
 * Declares the price list edit response; its constructor gives Data a new PriceListForEditionDTO,
 * so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditPriceListResponse : EditResponse<PriceListForEditionDTO>
{
  public EditPriceListResponse()
  {
    Data = new PriceListForEditionDTO();
  }

  public override PriceListForEditionDTO Data { get; set; }
}
