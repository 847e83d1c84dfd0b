/*
 * Declares the request for all products, typed on ProductInListDTO and marked IsBlocking, adding
 * MaxProducts and IncludePrices, which the constructor starts at 0 and false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllProductsRequest : GetAllRequest<ProductInListDTO>
{
  public GetAllProductsRequest()
  {
    MaxProducts = 0;
    IncludePrices = false;
  }

  public int MaxProducts { get; set; }
  public bool IncludePrices { get; set; }
}
