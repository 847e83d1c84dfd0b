/*
 * Builds the default ticket templates for a given language: an ESC/POS receipt template and an A4
 * RDL template. The two public ESC/POS overloads differ only in their header. One header is empty,
 * and the other holds the company's fiscal name in double height followed by its localized CIF
 * line. Both pass the header to the private overload, which fixes the name, configuration and
 * parameters. The RDL template takes its header content from the company and gets a fixed empty
 * page footer.
 */
using System;

using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;


namespace CALVILIO.POS.Domain.Printing
{
	public static class DefaultPrintTemplates
	{
		/// <summary>
		/// Report body file name used by every RDL template built here.
		/// </summary>
		public const string RDL_DEFAULT_BODY_FILE_NAME = "Ticket_A4.rdlc";

		/// <summary>
		/// Fixed configuration identifiers; of these, only the 48 one is referenced by the
		/// templates built in this class.
		/// </summary>
		public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_ID = new Guid ("{A5EF6E66-ED31-441a-AEDD-A8FF87094C69}");
		public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_48_ID = new Guid ("{B15D7F88-D017-47ad-81FB-FA6DCDDFD69E}");
		public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_32_ID = new Guid ("{B4181334-C1DB-4d72-AA2A-928CD14A3963}");
		public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_56_ID = new Guid ("{27636821-3B77-49b4-B576-7E5E5954220A}");
		public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_64_ID = new Guid ("{861F31BF-58A4-4ce3-95C6-7BE1A9A58117}");
		public static readonly Guid ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_UNIT_PRICE_48_ID = new Guid ("{E3555274-FD32-4F81-BE31-DEC6752A93D3}");
		
		public static EscPosTemplate CreateDefaultEscPosTemplate (string languageCode)
		{
			return CreateDefaultEscPosTemplate (languageCode, new ListElement ());
		}

		public static EscPosTemplate CreateDefaultEscPosTemplate (Company company, string languageCode)
		{
			var header = new ListElement
			{
				new TextElement
				{
					// The company must not be null, because its fiscal name and CIF are read
					// directly.
					Text = company.FiscalName,
					Format = { DoubleHeight = true }
				},
				new TextElement
				{
					Text = Localize.Text (languageCode, Res.Doc.ESCPOS_CIF_L5) + company.Cif
				}
			};

			return CreateDefaultEscPosTemplate (languageCode, header);
		}

		/// <summary>
		/// Shared by both public overloads so that they differ only in the header; every default
		/// ESC/POS template points at the 48 configuration id and has ShowTicketNotPaid turned off.
		/// </summary>
		private static EscPosTemplate CreateDefaultEscPosTemplate (string languageCode, ListElement header)
		{
			return new EscPosTemplate
			{
				Name = Localize.Text (languageCode, Res.Const.TICKET_TEMPLATE_ESCPOS_DEFAULT_TEMPLATE_NAME),
				Header = header,
				Configuration = new TemplateConfiguration
				{
					Id = ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_48_ID
				},
				Parameters = { ShowTicketNotPaid = false },
				LanguageCode = languageCode
			};
		}

		public static RdlTemplate CreateDefaultRdlTemplate (Company company, string languageCode)
		{
			return new RdlTemplate
			{
				Name = Localize.Text (languageCode, Res.Const.TICKET_TEMPLATE_RDL_DEFAULT_TEMPLATE_NAME),
				Body = new RdlBody
				{
					FileName = RDL_DEFAULT_BODY_FILE_NAME,
					PaperType = CALVILIO.POS.Common.Printing.RdlPaperType.A4
				},
				Header = new RdlSection { Content = RdlTemplate.GetDefaultHeaderContent (company)},
				Footer = new RdlSection
				{
					Content = @"<Document xmlns='http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition'><{0}><PrintOnFirstPage>true</PrintOnFirstPage><PrintOnLastPage>true</PrintOnLastPage><Height>50pt</Height><ReportItems/></{0}><EmbeddedImages/></Document>".FormatWith ("PageFooter")
				},
				LanguageCode = languageCode
			};
		}
	}
}
