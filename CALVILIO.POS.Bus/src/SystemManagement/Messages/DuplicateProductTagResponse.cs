/*
 * Declares the product tag duplicate response; its constructor gives Data a new
 * ProductTagForEditionDTO, so a freshly built response already holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateProductTagResponse : DuplicateResponse<ProductTagForEditionDTO>
{
  public DuplicateProductTagResponse()
  {
    Data = new ProductTagForEditionDTO();
  }

  public override ProductTagForEditionDTO Data { get; set; }
}
