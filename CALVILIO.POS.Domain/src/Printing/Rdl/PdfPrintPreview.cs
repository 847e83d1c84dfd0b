/*
 * RDL preview that holds the rendered document as the byte array passed in.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Domain.Printing.Rdl
{
  public class PdfPrintPreview : PrintPreview
  {    
    public PdfPrintPreview(byte[] content)
    {
      Content = content;
    }

    public byte[] Content { get; private set; }

    public override PrintTemplateType TemplateType
    {
      get { return PrintTemplateType.Rdl; }
    }
  }
}
