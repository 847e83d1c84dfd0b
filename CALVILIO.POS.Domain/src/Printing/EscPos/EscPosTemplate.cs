/*
 * Assembles the full ESC/POS ticket template. BuildContent joins, in a fixed order, the header
 * elements, the configuration's text fragments, the conditional data blocks, the footer elements
 * and a final paper cut, all inside one font tag pair chosen from the column count. The
 * constructor makes Configuration, Header and Footer non-null, and BuildContent relies on that.
 * CreatePrintJob wraps this template in an EscPosPrintJob.
 */
using System.Text;

using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Printing.EscPos
{
  public class EscPosTemplate : PrintTemplate
  {
    public EscPosTemplate()
    {
      Name = "";
      Configuration = new TemplateConfiguration();
      Header = new ListElement();
      Footer = new ListElement();
    }

    public virtual TemplateConfiguration Configuration { get; set; }

    public virtual ListElement Header { get; set; }

    public virtual ListElement Footer { get; set; }

    public virtual string BuildContent()
    {
      // Up to 48 columns uses cpp10, and more uses cpp12. For example, 42 or 48 columns give
      // <cpp10> and 56 gives <cpp12>. The default of 0 columns also gives cpp10.
      var startNormalFontTag = Configuration.NumberOfColumns <= 48 ? "<cpp10>" : "<cpp12>";
      var endNormalFontTag = Configuration.NumberOfColumns <= 48 ? "</cpp10>" : "</cpp12>";

      StringBuilder builder = new StringBuilder();
      builder.Append(startNormalFontTag);
      builder.Append(Header.BuildTemplate());
      builder.Append(Configuration.Options);
      builder.Append(Configuration.ExtraInformation);
      // TrainingHeader is appended here and again after the external info block, so its text
      // appears twice in the template.
      builder.Append(Configuration.TrainingHeader);
      builder.Append(Configuration.FixedHeader);
      builder.Append(Configuration.TicketLine);
      builder.Append(Configuration.MajorGroup);
      builder.Append(Configuration.Tax);
      builder.Append(Configuration.FixedFooter);
      builder.Append(Configuration.TableCompanions);
      builder.Append(Configuration.Payment);
      builder.Append(Configuration.Customer);
      builder.Append(Configuration.Notes);
      builder.Append(Configuration.Barcode);
      // These three blocks render to nothing unless the document data has the matching content.
      builder.Append(new CardTransactionElement().BuildTemplate());
      builder.Append(new LoyaltyInfoElement().BuildTemplate());
      builder.Append(new DocumentExternalInfoElement().BuildTemplate());
      builder.Append(Configuration.TrainingHeader);
      builder.Append(Configuration.ScanAndPayQR);
      builder.Append(Configuration.CreateInvoiceQR);
        
     /*   Workaround for the PR-80II printer, which does not cut footer logos correctly. If the footer
         starts with a logo, an extra newline is added before it */
      ApplyPR80Hack(builder,Footer);

      builder.Append(Footer.BuildTemplate());
      builder.Append(Configuration.DocumentGlobalIdQR);
      builder.Append(new TicketBAIElement().BuildTemplate());
      builder.Append(new VerifactuElement().BuildTemplate());
      // The font block closes before the paper cut, so the feed lines and the cut tag sit outside
      // it.
      builder.Append(endNormalFontTag);
      builder.Append(new PaperCutElement().BuildTemplate());
      return builder.ToString();
    }

    public override PrintTemplateType Type
    {
      get { return PrintTemplateType.EscPos; }
    }

    public override string Description
    {
      get { return Configuration.Description; }
    }

    public override PrintJob CreatePrintJob(string printerName, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor)
    {
      return new EscPosPrintJob(printerName, this, data, numberOfCopies, executor);
    }

    private void ApplyPR80Hack(StringBuilder builder, ListElement footer)
    {
      // Only the first footer element is checked. An empty footer, or one starting with any other
      // element, adds nothing.
      if (footer.Count > 0 && footer[0] is ImageElement)
      {
        builder.Append(" $\\n$");
      }
    }
  }
}
