/*
 * Declares a request, marked IsBlocking and derived directly from AbstractMessage, carrying a
 * ProductId, RegularBarcodes strings and SizeAndColorBarcodes ProductBarcodeDTO entries; the
 * constructor starts ProductId at 0 and both arrays empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateSizeAndColorBarcodesRequest : AbstractMessage
{
  public ValidateSizeAndColorBarcodesRequest()
  {
    ProductId = 0;
    RegularBarcodes = [];
    SizeAndColorBarcodes = [];
  }

  public int ProductId { get; set; }
  public string[] RegularBarcodes { get; set; }
  public ProductBarcodeDTO[] SizeAndColorBarcodes { get; set; }
}
