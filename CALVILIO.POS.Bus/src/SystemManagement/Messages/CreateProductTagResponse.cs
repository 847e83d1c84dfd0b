/*
 * Declares the product tag create response; its constructor gives Data a new
 * ProductTagForEditionDTO, so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateProductTagResponse : CreateResponse<ProductTagForEditionDTO>
{
  public CreateProductTagResponse()
  {
    Data = new ProductTagForEditionDTO();
  }

  public override ProductTagForEditionDTO Data { get; set; }
}
