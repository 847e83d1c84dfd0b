/*
 * Defines an RDL print template made of a header section, a footer section and a body, and turns
 * itself into an RdlPrintJob. The constructor seeds the header and footer with empty section
 * documents and switches off three template parameters. GetDefaultHeaderContent builds a ready
 * page header from company data. Equality rests on a positive Id only, and the hash code is
 * computed once per instance and then kept.
 */
using System;
using System.Web;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Printing.Rdl
{
  public class RdlTemplate : PrintTemplate
  {
    /// <summary>
    /// Page header document with six text boxes whose values are the placeholders ##company##,
    /// ##cif##, ##street##, ##city-and-zip##, ##web## and ##phone##, which GetDefaultHeaderContent
    /// replaces.
    /// </summary>
    private const string DEFAULT_HEADER_TEMPLATE = "<?xml version=\"1.0\" encoding=\"utf-16\"?><Document xmlns=\"http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition\"><PageHeader><PrintOnFirstPage>true</PrintOnFirstPage><PrintOnLastPage>true</PrintOnLastPage><Height>33.75pt</Height><ReportItems><Textbox Name=\"PageHeaderTextBox1\"><Top>3pt</Top><Left>2.25pt</Left><Width>136.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##company##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Left</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=\"PageHeaderTextBox2\"><Top>18pt</Top><Left>2.25pt</Left><Width>136.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##cif##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Left</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=\"PageHeaderTextBox3\"><Top>2.25pt</Top><Left>372pt</Left><Width>160.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##street##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8.25pt</FontSize><FontStyle>Italic</FontStyle><VerticalAlign>Top</VerticalAlign><TextAlign>Right</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=\"PageHeaderTextBox4\"><Top>17.25pt</Top><Left>372pt</Left><Width>160.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##city-and-zip##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8.25pt</FontSize><FontStyle>Italic</FontStyle><VerticalAlign>Top</VerticalAlign><TextAlign>Right</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=\"PageHeaderTextBox5\"><Top>2.25pt</Top><Left>220.5pt</Left><Width>97.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##web##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Center</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=\"PageHeaderTextBox6\"><Top>18pt</Top><Left>220.5pt</Left><Width>97.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##phone##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Center</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox></ReportItems></PageHeader><EmbeddedImages /></Document>";

    /// <summary>
    /// {0} names the section element in both its opening and closing tag, so formatting with
    /// PageFooter yields an empty 50pt PageFooter document.
    /// </summary>
    public const string EMPTY_SECTION_TEMPLATE = "<Document xmlns='http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition'><{0}><PrintOnFirstPage>true</PrintOnFirstPage><PrintOnLastPage>true</PrintOnLastPage><Height>50pt</Height><ReportItems/></{0}><EmbeddedImages/></Document>";

    /// <summary>
    /// Cached hash, null until GetHashCode first runs.
    /// </summary>
    private int? hashCode;

    public RdlTemplate()
    {
      Header = new RdlSection(){
        Content = EMPTY_SECTION_TEMPLATE.FormatWith("PageHeader")
      };
      Footer = new RdlSection(){
        Content = EMPTY_SECTION_TEMPLATE.FormatWith("PageFooter")
      };
      Body = new RdlBody();
      // The initializer runs after the TemplateParameters constructor, so these three values
      // override its defaults, where ShowTicketNotPaid and ShowTime start true. Every other
      // parameter keeps its default.
      Parameters = new TemplateParameters
      {
        ShowFreeLines = false,
        ShowTicketNotPaid = false,
        ShowTime = false
      };
    }

    public virtual RdlSection Header { get; set; }

    public virtual RdlSection Footer { get; set; }

    public virtual RdlBody Body { get; set; }

    public static string GetDefaultHeaderContent(Company company)
    {
      // Each value is HTML-encoded before insertion, so characters such as & or < become entities
      // inside the XML, and company.Address must be non-null. The city line puts the zip first, so
      // zip 12345 and city Springfield give "12345 Springfield".
      return DEFAULT_HEADER_TEMPLATE
                .Replace("##company##", HttpUtility.HtmlEncode(company.FiscalName))
                .Replace("##cif##", HttpUtility.HtmlEncode(company.Cif))
                .Replace("##street##", HttpUtility.HtmlEncode(company.Address.Street))
                .Replace("##city-and-zip##", string.Format("{0} {1}", HttpUtility.HtmlEncode(company.Address.ZipCode), HttpUtility.HtmlEncode(company.Address.City)))
                .Replace("##phone##", HttpUtility.HtmlEncode(company.Telephone))
                .Replace("##web##", HttpUtility.HtmlEncode(company.Web));
    }

    public override PrintTemplateType Type
    {
      get { return PrintTemplateType.Rdl; }
    }

    public override String Description
    {
      get { return Body.Description; }
    }

    public override PrintJob CreatePrintJob(string printerName, DocumentPrintData data, int numberOfCopies, ITicketPrintJobExecutor executor)
    {
      return new RdlPrintJob(printerName, this, data, numberOfCopies, executor);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(this, obj))
      {
        return true;
      }

      var other = obj as RdlTemplate;
      if (ReferenceEquals(other, null))
      {
        return false;
      }

      // A template whose Id is 0 or less equals only itself by reference. Templates with a
      // positive Id compare by Id, and any RdlTemplate subclass with that Id also counts as equal.
      return Id > 0 && other.Id == Id;
    }

    public override int GetHashCode()
    {
      // Once computed, the value is returned unchanged, so assigning an Id after the first call
      // does not change the hash.
      if (hashCode.HasValue)
      {
        return hashCode.Value;
      }

      if (Id != 0)
      {
        // For example, an RdlTemplate with Id 5 hashes the string "RdlTemplate/5", while a
        // subclass would use its own type name.
        hashCode = string.Format("{0}/{1}", GetType().Name, Id).GetHashCode();
      }
      else
      {
        // With no Id, a random Guid's hash is used and cached, so this instance stays consistent
        // in hashed collections.
        hashCode = Guid.NewGuid().GetHashCode();
      }

      return hashCode.Value;
    }
  }
}
