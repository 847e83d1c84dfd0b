/*
 * Builds the starting print templates: an ESC/POS receipt template and an A4 RDL template. The
 * ESC/POS receipt can have an empty header, or a header with the company's fiscal name and tax
 * identifier. Both public ESC/POS factories pass into one private builder that differs only by the
 * header list. That builder always selects the configuration identified by
 * ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_ID. The RDL template takes its page header from the
 * company data. Template names come from Localize.Text with the supplied language code.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Printing.Tickets.EscPos;
using CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements;
using CALVILIO.POS.Domain.Printing.Tickets.Rdl;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Printing.Tickets
{
    public static class DefaultPrintTemplates
    {
        /// <summary>
        /// Fixed identifiers that let a template's Configuration be recognised by Guid, since
        /// TemplateConfiguration equality compares only its Id.
        /// </summary>
        public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_ID = new Guid("{A5EF6E66-ED31-441a-AEDD-A8FF87094C69}");
        public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_48_ID = new Guid("{B15D7F88-D017-47ad-81FB-FA6DCDDFD69E}");
        public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_32_ID = new Guid("{B4181334-C1DB-4d72-AA2A-928CD14A3963}");
        public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_WITH_UNIT_PRICE_AND_NO_COMPANY_42_ID = new Guid("{27636821-3B77-49b4-B576-7E5E5954220A}");
        public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_WITH_UNIT_PRICE_AND_NO_COMPANY_48_ID = new Guid("{861F31BF-58A4-4ce3-95C6-7BE1A9A58117}");

        /// <summary>
        /// File name the default RDL body refers to; the @ written before it at its use is a
        /// verbatim identifier prefix and does not change the value.
        /// </summary>
        public const string RDL_DEFAULT_BODY_FILE_NAME = "Ticket_A4.rdlc";

        /// <summary>
        /// Produces a receipt template with an empty header list, so no company data is printed
        /// above the configured sections.
        /// </summary>
        public static EscPosTemplate CreateDefaultEscPosTemplate(string languageCode)
        {
            return CreateDefaultEscPosTemplate(languageCode, new ListElement());
        }

        /// <summary>
        /// The header holds two text lines: the fiscal name in double height, then the localized
        /// tax-id label joined to company.Cif. company is dereferenced directly, so it must not be
        /// null.
        /// </summary>
        public static EscPosTemplate CreateDefaultEscPosTemplate(Company company, string languageCode)
        {
            var header = new ListElement
                             {
                                 new TextElement
                                     {
                                         // Format = { DoubleHeight = true } sets a flag on the
                                         // TextFormat that TextElement's constructor already
                                         // created; it does not allocate a new one.
                                         Text = company.FiscalName,
                                         Format = { DoubleHeight = true }
                                     },
                                 new TextElement
                                     {
                                         Text = Localize.Text(languageCode, Res.Doc.ESCPOS_CIF_L5) + company.Cif
                                     }
                             };

            return CreateDefaultEscPosTemplate(languageCode, header);
        }

        /// <summary>
        /// The nested Parameters initializer only sets a property on the existing Parameters
        /// object, so that object must be non-null after construction. TemplateParameters defaults
        /// ShowTicketNotPaid to true, and this turns it off for default receipts.
        /// </summary>
        private static EscPosTemplate CreateDefaultEscPosTemplate(string languageCode, ListElement header)
        {
            var template = new EscPosTemplate
            {
                Name = Localize.Text(languageCode, Res.Const.TICKET_TEMPLATE_ESCPOS_DEFAULT_TEMPLATE_NAME),
                Header = header,
                Configuration = new TemplateConfiguration()
                {
                    Id = ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_ID
                },
                Parameters =
                {
                    ShowTicketNotPaid = false
                },
                LanguageCode = languageCode
            };

            return template;
        }

        /// <summary>
        /// Builds an A4 RDL template whose header is DEFAULT_HEADER_TEMPLATE filled with
        /// HTML-encoded company fields. Its footer is an empty PageFooter section with the same
        /// content the RdlTemplate constructor already sets.
        /// </summary>
        public static PrintTemplate CreateDefaultRdlTemplate(Company company, string languageCode)
        {
            var printTemplate = new RdlTemplate
                                    {
                                        Name = Localize.Text(languageCode, Res.Const.TICKET_TEMPLATE_RDL_DEFAULT_TEMPLATE_NAME),

                                        Body = new RdlBody
                                                   {
                                                       FileName = @RDL_DEFAULT_BODY_FILE_NAME,
                                                       PaperType = RdlPaperType.A4
                                                   },

                                        Header = new RdlSection
                                                     {
                                                         Content = RdlTemplate.GetDefaultHeaderContent(company)
                                                     },

                                        Footer = new RdlSection
                                                     {
                                                         Content = RdlTemplate.EMPTY_SECTION_TEMPLATE.FormatWith("PageFooter")
                                                     },

                                        LanguageCode = languageCode
                                    };

            return printTemplate;
        }
    }
}
