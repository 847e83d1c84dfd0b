/*
 * RDL preview that holds its rendered images as base64 strings in the array passed in.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Domain.Printing.Rdl
{
  public class RdlPrintPreview : PrintPreview
  {    
    public RdlPrintPreview(string[] images)
    {
      Base64Images = images;
    }

    public string[] Base64Images { get; private set; }

    public override PrintTemplateType TemplateType 
    {
      get { return PrintTemplateType.Rdl; }
    }
  }
}
