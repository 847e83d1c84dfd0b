/*
 * Declares the product save request, marked IsBlocking; its constructor gives Data a new
 * ProductForEditionDTO, so a fresh request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SaveProductRequest : SaveRequest<ProductForEditionDTO>
{
  public SaveProductRequest()
  {
    Data = new ProductForEditionDTO();
  }

  public override ProductForEditionDTO Data { get; set; }
}
