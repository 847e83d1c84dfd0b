/*
 * Declares the product tag validate request, marked IsBlocking; its constructor gives Data a new
 * ProductTagForEditionDTO, so a freshly built request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateProductTagRequest : ValidateRequest<ProductTagForEditionDTO>
{
  public ValidateProductTagRequest()
  {
    Data = new ProductTagForEditionDTO();
  }

  public override ProductTagForEditionDTO Data { get; set; }
}
