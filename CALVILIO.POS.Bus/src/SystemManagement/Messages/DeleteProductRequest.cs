/*
 * Declares the product delete request, typed on ProductInListDTO and marked IsBlocking; its
 * constructor sets Id to 0 until the caller sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class DeleteProductRequest : DeleteRequest<ProductInListDTO>
{
  public DeleteProductRequest()
  {
    Id = 0;
  }

  public override int Id { get; set; }
}
