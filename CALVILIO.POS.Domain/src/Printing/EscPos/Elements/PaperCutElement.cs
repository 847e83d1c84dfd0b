/*
 * Emits four CRLF line breaks followed by the <pcut/> cut tag.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
  public class PaperCutElement : ITemplateElement
  {
    public virtual string BuildTemplate()
    {
      return "\r\n\r\n\r\n\r\n<pcut/>";
    }
  }
}
