/*
 * Declares the product validate request, marked IsBlocking; its constructor gives Data a new
 * ProductForEditionDTO, so a freshly built request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateProductRequest : ValidateRequest<ProductForEditionDTO>
{
  public ValidateProductRequest()
  {
    Data = new ProductForEditionDTO();
  }

  public override ProductForEditionDTO Data { get; set; }
}
