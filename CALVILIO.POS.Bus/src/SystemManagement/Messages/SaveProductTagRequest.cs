/*
 * Declares the product tag save request, marked IsBlocking; its constructor gives Data a new
 * ProductTagForEditionDTO, so a fresh request already carries one.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class SaveProductTagRequest : SaveRequest<ProductTagForEditionDTO>
{
  public SaveProductTagRequest()
  {
    Data = new ProductTagForEditionDTO();
  }

  public override ProductTagForEditionDTO Data { get; set; }
}
