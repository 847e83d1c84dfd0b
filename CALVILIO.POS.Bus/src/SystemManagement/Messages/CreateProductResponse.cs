/*
 * Declares the product create response; its constructor gives Data a new ProductForEditionDTO, so
 * a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateProductResponse : CreateResponse<ProductForEditionDTO>
{
  public CreateProductResponse()
  {
    Data = new ProductForEditionDTO();
  }

  public override ProductForEditionDTO Data { get; set; }
}
