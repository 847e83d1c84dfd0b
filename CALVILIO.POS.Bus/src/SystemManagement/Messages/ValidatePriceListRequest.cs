/*
 * Declares the price list validate request, marked IsBlocking; its constructor gives Data a new
 * PriceListForEditionDTO, so a freshly built request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidatePriceListRequest : ValidateRequest<PriceListForEditionDTO>
{
  public ValidatePriceListRequest()
  {
    Data = new PriceListForEditionDTO();
  }

  public override PriceListForEditionDTO Data { get; set; }
}
