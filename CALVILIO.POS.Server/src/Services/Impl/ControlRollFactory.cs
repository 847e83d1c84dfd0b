/*
 * Builds the bytes of a control roll. Each invoice is rendered through one ESC/POS receipt
 * template, which is built from the company data and then converted by the text-file converter.
 * The results are joined in order. An optional totals block can follow, giving the business-day
 * range, the document count and the summed amounts. Each invoice's print data takes its TicketBAI
 * and Verifactu parts from their factories, and every other section is fixed or empty.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using System.Text;
using QRPrintData = CALVILIO.POS.Domain.Printing.Data.QRPrintData;

namespace CALVILIO.POS.Server.Services.Impl;

public class ControlRollFactory : IControlRollFactory
{
  private readonly IDocumentBuilder documentBuilder;
  private readonly ICompanyRepository companyRepository;
  private readonly ITextFileDocumentConverter textFileDocumentConverter;
  private readonly IDefaultApplicationLanguageStore languageStore;

  private readonly IEscPosTemplateConfigurationRepository templateConfigurationRepository;
  private readonly ITicketBAIPrintDataFactory ticketBAIPrintDataFactory;
  private readonly IVerifactuPrintDataFactory verifactuPrintDataFactory;

  public ControlRollFactory(
    IDocumentBuilder documentBuilder,
    ICompanyRepository companyRepository,
    ITextFileDocumentConverter textFileDocumentConverter,
    IDefaultApplicationLanguageStore languageStore,
    IEscPosTemplateConfigurationRepository templateConfigurationRepository,
    ITicketBAIPrintDataFactory ticketBaiPrintDataFactory,
    IVerifactuPrintDataFactory verifactuPrintDataFactory)
  {
    this.documentBuilder = documentBuilder;
    this.templateConfigurationRepository = templateConfigurationRepository;
    ticketBAIPrintDataFactory = ticketBaiPrintDataFactory;
    this.verifactuPrintDataFactory = verifactuPrintDataFactory;
    this.languageStore = languageStore;
    this.textFileDocumentConverter = textFileDocumentConverter;
    this.companyRepository = companyRepository;
  }

  /// <summary>
  /// Each invoice is printed as on the receipt roll, one after another, with the totals at the end
  /// when asked for.
  /// </summary>
  public byte[] CreateForTextFile(IEnumerable<Invoice> invoices, bool includeTotals)
  {
    // The company is read once and the template is built once per call, then shared by every
    // invoice.
    var template = CreateTemplate(companyRepository.Get());
    // SelectMany is lazy, so the conversions run only when ToArray enumerates the result.
    // TotalsFor enumerates invoices again.
    var content = invoices.SelectMany(x => ConvertInvoiceToByteArray(x, template, textFileDocumentConverter.ConvertToPrinterDocument));

    return (includeTotals ? content.Concat(TotalsFor(invoices)) : content).ToArray();
  }

  private byte[] TotalsFor(IEnumerable<Invoice> invoices)
  {
    // An empty invoice set yields no totals block. This also keeps Min and Max below from throwing
    // on an empty sequence.
    if (!invoices.Any())
    {
      return [];
    }

    // The range runs from the earliest to the latest business day, formatted as day/month/year.
    var startFrom = string.Format("{0:dd/MM/yyyy}", invoices.Min(x => x.BusinessDay));
    var endIn = string.Format("{0:dd/MM/yyyy}", invoices.Max(x => x.BusinessDay));

    // Each value is right-aligned in a 29-character field after its localized label. The base row
    // sums Gross, the quota row sums Tax and the total row sums Net. Three blank lines close the
    // block.
    var text = new StringBuilder()
    .AppendLine(Localize.Text(Doc.ESCPOS_CONTROL_ROLL_SEPARATOR_C42))
    .AppendLine($"{Localize.Text(Doc.ESCPOS_CONTROL_FROM_L13)}{startFrom,29}")
    .AppendLine($"{Localize.Text(Doc.ESCPOS_CONTROL_TO_L13)}{endIn,29}")
    .AppendLine($"{Localize.Text(Doc.ESCPOS_CONTROL_ROLL_DOCUMENTS_L13)}{invoices.Count(),29}")
    .AppendLine($"{Localize.Text(Doc.ESCPOS_CONTROL_ROLL_BASE_L13)}{invoices.Sum(x => x.Amount.Gross).ToCurrencyNoSymbolString(),29}")
    .AppendLine($"{Localize.Text(Doc.ESCPOS_CONTROL_ROLL_CUOTA_L13)}{invoices.Sum(x => x.Amount.Tax).ToCurrencyNoSymbolString(),29}")
    .AppendLine($"{Localize.Text(Doc.ESCPOS_CONTROL_ROLL_TOTAL_L13)}{invoices.Sum(x => x.Amount.Net).ToCurrencyNoSymbolString(),29}")
    .AppendLine(Localize.Text(Doc.ESCPOS_CONTROL_ROLL_SEPARATOR_C42))
    .AppendLine()
    .AppendLine()
    .AppendLine();

    // The totals text is encoded with Encoding.Default, separately from how convertDocument
    // encodes the invoice output.
    return Encoding.Default.GetBytes(text.ToString());
  }

  private IEnumerable<byte> ConvertInvoiceToByteArray(Invoice invoice, EscPosTemplate template,
    Func<string, byte[]> convertDocument)
  {
    // The print data is exposed to the template content under the data source name "data". The
    // built document is then passed to the supplied converter.
    var data = GetPrintData(invoice, template);

    var document = documentBuilder.BuildFromContent(template.BuildContent(), template.LanguageCode,
      new DocumentDataSource("data", data));

    return convertDocument(document);
  }

  private InvoicePrintData GetPrintData(Invoice invoice, EscPosTemplate template)
  {
    var ticketBAIData = ticketBAIPrintDataFactory.CreateFor(invoice, template);
    var verifactuData = verifactuPrintDataFactory.CreateFor(invoice, template);
    
    // Apart from the invoice, the template and the TicketBAI and Verifactu data, every argument is
    // fixed. These are empty arrays, an empty sales order, QRPrintData.Null, false flags and
    // constant lambdas.
    return new InvoicePrintData(invoice, template, false, Array.Empty<MajorGroupInTicketPrintData>(), false,
      x => x.Id, x => "", "", ticketBAIData, Array.Empty<SaleFormatPrintDetail>(),
      Maybe<SalesOrder>.Empty,
      QRPrintData.Null, verifactuData, QRPrintData.Null, false);
  }

  private EscPosTemplate CreateTemplate(Company company)
  {
    // The template uses the default application language and the receipt configuration without
    // company data. A header is added below.
    var template = new EscPosTemplate
    {
      LanguageCode = languageStore.GetDefaultLanguageCode(),
      Configuration =
        templateConfigurationRepository.FindById(DefaultPrintTemplates.ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_ID)
    };

    // The header has three lines: the fiscal name in double height, the localized tax-id label
    // joined to the CIF, and a dash rule as wide as the configured column count. For example, 42
    // columns give 42 dashes.
    template.Header = new ListElement
    {
      new TextElement { Text = company.FiscalName, Format = { DoubleHeight = true } },
      new TextElement { Text = Localize.Text(Doc.ESCPOS_NIF_CIF_L8) + company.Cif },
      new TextElement { Text = new string('-', template.Configuration.NumberOfColumns) }
    };

    // The time is not shown on the control roll printout.
    template.Parameters.ShowTime = false;

    return template;
  }
}
