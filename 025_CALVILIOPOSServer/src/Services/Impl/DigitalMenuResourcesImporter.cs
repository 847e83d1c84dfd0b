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
		/// Every column name of the table is returned as a language, so a table with extra
		/// non-language columns would yield those names as well.
		/// </summary>
		private static string[] GetLanguages(DataTable table) =>
			table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToArray();
	}
}
