/*
 * Declares a request naming one product, derived from AbstractMessage; ProductId starts at 0 until
 * the caller sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetRelatedProductsRequest : AbstractMessage
{
  public GetRelatedProductsRequest()
  {
    ProductId = 0;
  }

  public int ProductId { get; set; }
}
