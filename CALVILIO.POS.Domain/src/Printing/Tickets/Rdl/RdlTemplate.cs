/*
 * Report-definition (RDL) print template made of a header section, a footer section and a body,
 * each holding report XML or a file reference. The constructor creates empty PageHeader and
 * PageFooter sections from EMPTY_SECTION_TEMPLATE, with company data, free lines, the unpaid
 * notice and time all turned off. GetDefaultHeaderContent fills a fixed page-header layout with
 * HTML-encoded company fields by replacing placeholders. The template creates RdlPrintJob
 * instances, takes its description from the body, and uses the same Id-based equality and cached
 * hash as the ESC/POS template.
 */
using System;
using CALVILIO.Common.Extensions;

using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Printing.Tickets.Rdl
{
    public class RdlTemplate : PrintTemplate
    {
        /// <summary>
        /// Page header with six text boxes in two rows: company name and tax id on the left, web
        /// and phone centered, street and zip-plus-city right-aligned. GetDefaultHeaderContent
        /// replaces each ##...## token.
        /// </summary>
        private const string DEFAULT_HEADER_TEMPLATE =
            @"<?xml version=""1.0"" encoding=""utf-16""?><Document xmlns=""http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition""><PageHeader><PrintOnFirstPage>true</PrintOnFirstPage><PrintOnLastPage>true</PrintOnLastPage><Height>33.75pt</Height><ReportItems><Textbox Name=""PageHeaderTextBox1""><Top>3pt</Top><Left>2.25pt</Left><Width>136.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##company##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Left</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=""PageHeaderTextBox2""><Top>18pt</Top><Left>2.25pt</Left><Width>136.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##cif##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Left</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=""PageHeaderTextBox3""><Top>2.25pt</Top><Left>372pt</Left><Width>160.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##street##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8.25pt</FontSize><FontStyle>Italic</FontStyle><VerticalAlign>Top</VerticalAlign><TextAlign>Right</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=""PageHeaderTextBox4""><Top>17.25pt</Top><Left>372pt</Left><Width>160.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##city-and-zip##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8.25pt</FontSize><FontStyle>Italic</FontStyle><VerticalAlign>Top</VerticalAlign><TextAlign>Right</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=""PageHeaderTextBox5""><Top>2.25pt</Top><Left>220.5pt</Left><Width>97.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##web##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Center</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox><Textbox Name=""PageHeaderTextBox6""><Top>18pt</Top><Left>220.5pt</Left><Width>97.5pt</Width><Height>12pt</Height><Paragraphs><Paragraph><TextRuns><TextRun><Value>##phone##</Value><Style><Color>Black</Color><FontFamily>Verdana</FontFamily><FontSize>8pt</FontSize><VerticalAlign>Top</VerticalAlign><TextAlign>Center</TextAlign></Style></TextRun></TextRuns></Paragraph></Paragraphs></Textbox></ReportItems></PageHeader><EmbeddedImages /></Document>";

        /// <summary>
        /// {0} is the element name, PageHeader or PageFooter, and is used as both the opening and
        /// closing tag, giving a 50pt section with no report items; it is filled through
        /// FormatWith.
        /// </summary>
        public const string EMPTY_SECTION_TEMPLATE =
            "<Document xmlns='http://schemas.microsoft.com/sqlserver/reporting/2008/01/reportdefinition'><{0}><PrintOnFirstPage>true</PrintOnFirstPage><PrintOnLastPage>true</PrintOnLastPage><Height>50pt</Height><ReportItems/></{0}><EmbeddedImages/></Document>";

        private int? hashCode;

        public RdlTemplate()
        {
            Header = new RdlSection
                         {
                             Content = EMPTY_SECTION_TEMPLATE.FormatWith("PageHeader")
                         };
            Footer = new RdlSection
                         {
                             Content = EMPTY_SECTION_TEMPLATE.FormatWith("PageFooter")
                         };
            Body = new RdlBody();
            // Replaces the Parameters instance and turns off IncludeCompanyDataInInvoices,
            // ShowTicketNotPaid and ShowTime, which TemplateParameters defaults to true.
            // ShowFreeLines is already false there.
            Parameters = new TemplateParameters
                             {
                                 IncludeCompanyDataInInvoices = false,
                                 ShowFreeLines = false,
                                 ShowTicketNotPaid = false,
                                 ShowTime = false
                             };
        }

        public virtual RdlSection Header { get; set; }
        public virtual RdlSection Footer { get; set; }
        public virtual RdlBody Body { get; set; }

        /// <summary>
        /// Each value is HTML-encoded before substitution so characters such as &amp; or &lt; in
        /// company data cannot break the XML; for example, a fiscal name "A &amp; B" becomes "A
        /// &amp;amp; B". The zip code comes before the city, separated by one space. company and
        /// company.Address must not be null.
        /// </summary>
        public static string GetDefaultHeaderContent(Company company)
        {
            return DEFAULT_HEADER_TEMPLATE
                .Replace("##company##", System.Web.HttpUtility.HtmlEncode(company.FiscalName))
                .Replace("##cif##", System.Web.HttpUtility.HtmlEncode(company.Cif))
                .Replace("##street##", System.Web.HttpUtility.HtmlEncode(company.Address.Street))
                .Replace("##city-and-zip##",
                         string.Format("{0} {1}",
                                       System.Web.HttpUtility.HtmlEncode(company.Address.ZipCode),
                                       System.Web.HttpUtility.HtmlEncode(company.Address.City)))
                .Replace("##phone##", System.Web.HttpUtility.HtmlEncode(company.Telephone))
                .Replace("##web##", System.Web.HttpUtility.HtmlEncode(company.Web));
        }

        public override PrintTemplateType Type
        {
            get { return PrintTemplateType.RDL; }
        }

        public override string Description
        {
            // Comes from the body, whereas the ESC/POS template reads its description from its
            // configuration.
            get { return Body.Description; }
        }

        public override PrintJob CreatePrintJob(string printerName, DocumentPrintData document, int numberOfCopies, ITicketPrintJobExecutor executor)
        {
            return new RdlPrintJob(printerName, this, document, numberOfCopies, executor);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this)) return true;
            var other = obj as RdlTemplate;
            if (other == null) return false;
            // Id 0 means no identity, so unsaved templates are equal only to themselves.
            return Id > 0 && other.Id == Id;
        }

        public override int GetHashCode()
        {
            // Cached after the first call, so assigning an Id later does not change a hash that
            // was already produced.
            if (hashCode != null) return hashCode.Value;

            if (Id != default(int))
            {
                // Combines the runtime type name and Id, e.g. "RdlTemplate/7", so templates of
                // different types with the same Id hash differently.
                hashCode = string.Format("{0}/{1}", this.GetType().Name, Id).GetHashCode();

                return hashCode.Value;
            }

            hashCode = Guid.NewGuid().GetHashCode();
            return hashCode.Value;
        }
    }
}
