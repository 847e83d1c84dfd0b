using System.Data;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.ExcelIntegration;
using CALVILIO.POS.Server.SmartMenu;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
	/// <summary>
	/// Holds the Excel gateway, language name converter, smart menu service and logger used to
	/// import translated digital menu texts.
	/// </summary>
	public class DigitalMenuResourcesImporter : IDigitalMenuResourcesImporter
	{
		private readonly IExcelGateway excel;
		private readonly ILanguageNameConverter languageNameConverter;
		private readonly ISmartMenuService smartMenuService;
		private readonly ILog log;

		public DigitalMenuResourcesImporter(IExcelGateway excel, ILanguageNameConverter languageNameConverter, ISmartMenuService smartMenuService, ILog log)
		{
			this.excel = excel;
			this.languageNameConverter = languageNameConverter;
			this.smartMenuService = smartMenuService;
			this.log = log;
		}

		/// <summary>
		/// Reads the sheet written by the exporter: the first column holds the texts in the
		/// reference language and each other column, named after its language, their translations.
		/// Only texts the digital menus still use are kept, and empty cells are skipped.
		/// </summary>
		public void Import(DigitalMenuResources resources, byte[] excelContent, out string errorMessage)
		{
			errorMessage = string.Empty;
			try
			{
				var table = excel.Load(excelContent, DigitalMenuResourcesExporter.TABLE_NAME);
				var languageCodes = GetLanguages(table).Select(languageNameConverter.GetCode).ToArray();
				var texts = smartMenuService.ExtractAllResources().ToArray();

				var items = table.Rows.Cast<DataRow>()
					.Where(row => texts.Contains(row[0].ToString()))
					.SelectMany(row => languageCodes.Select((code, column) => new { code, text = row[0].ToString(), translation = row[column].ToString() }).Skip(1))
					.Where(x => !string.IsNullOrEmpty(x.translation))
					.Select(x => new DigitalMenuResourceItem(x.code, x.text, x.translation));

				resources.SetItems(items.ToArray());
			}
			catch (System.Exception e)
			{
				log.Error("No se han podido importar los textos de la carta digital", e);
				errorMessage = e.Message;
			}
		}

		/// <summary>
		/// Every column name of the table is returned as a language, so a table with extra
		/// non-language columns would yield those names as well.
		/// </summary>
		private static string[] GetLanguages(DataTable table) =>
			table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
	}
}
