/*
 * Declares the product edit response; its constructor gives Data a new ProductForEditionDTO, so a
 * fresh response holds one.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditProductResponse : EditResponse<ProductForEditionDTO>
{
  public EditProductResponse()
  {
    Data = new ProductForEditionDTO();
  }

  public override ProductForEditionDTO Data { get; set; }
}
