/*
 * Template block that prints DocumentExternalInfo.PrintData raw between newline escapes when
 * data.HasDocumentExternalInfo is true, and nothing otherwise.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
  public class DocumentExternalInfoElement : ITemplateElement
  {
    public string BuildTemplate()
    {
        return "$if(data.HasDocumentExternalInfo)$$\\n$$data.DocumentExternalInfo.PrintData;format=\"raw\"$$\\n$$endif$";
    }
  }
}
