/*
 * ESC/POS preview that carries the rendered preview text and the printer column count, and reports
 * the EscPos template type.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Domain.Printing.EscPos
{
  public class EscPosPrintPreview : PrintPreview
  {
    public EscPosPrintPreview(string preview, int numberOfColumns)
    {
      Preview = preview;
      NumberOfColumns = numberOfColumns;
    }

    public int NumberOfColumns { get; private set; }

    public string Preview { get; private set; }

    public override PrintTemplateType TemplateType
    {
      get { return PrintTemplateType.EscPos; }
    }
  }
}
