/*
 * Declares the product duplicate response; its constructor gives Data a new ProductForEditionDTO,
 * so a fresh response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateProductResponse : DuplicateResponse<ProductForEditionDTO>
{
  public DuplicateProductResponse()
  {
    Data = new ProductForEditionDTO();
  }

  public override ProductForEditionDTO Data { get; set; }
}
