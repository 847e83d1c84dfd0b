/*
 * Exports the digital menu texts and their translations as the bytes of an Excel workbook built on
 * a template file. Export copies the template to a temporary file, has the Excel gateway add the
 * table from CreateTable and return the bytes, and then deletes the temporary file.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.ExcelIntegration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.SmartMenu;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public partial class DigitalMenuResourcesExporter : IDigitalMenuResourcesExporter
    {
        private ILanguageNameConverter languageNameConverter;
        private IFileSystem fileSystem;
        private ISystemEnvironment environment;
        private IExcelGateway excel;
        private ISmartMenuService smartMenuService;

        public static string TABLE_NAME = "Textos";
        private const string EXPORT_TEMPLATE = "xlsx.digitalmenu.resources.template";

        public DigitalMenuResourcesExporter(
            ILanguageNameConverter languageNameConverter, IFileSystem fileSystem, 
            ISystemEnvironment environment, IExcelGateway excel, ISmartMenuService smartMenuService)
        {
            this.languageNameConverter = languageNameConverter;
            this.fileSystem = fileSystem;
            this.environment = environment;
            this.excel = excel;
            this.smartMenuService = smartMenuService;
        }

        /// <summary>
        /// One row per text of the digital menus: the text in the reference language, then its
        /// translation into each other language, every column named after its language.
        /// </summary>
        private System.Data.DataTable CreateTable(DigitalMenuResources resources)
        {
            var table = new System.Data.DataTable(TABLE_NAME);
            // The reference language is put first and dropped from the rest, so it gets exactly
            // one column. For example, reference es with codes es, en, fr gives columns for es,
            // en, fr in that order.
            var languageCodes = new[] { resources.ReferenceLanguageCode }
                .Concat(resources.GetLanguageCodes().Where(x => x != resources.ReferenceLanguageCode))
                .ToArray();
            foreach (var code in languageCodes)
            {
                table.Columns.Add(languageNameConverter.GetName(code));
            }

            foreach (var text in smartMenuService.ExtractAllResources())
            {
                // Index 0 holds the extracted text untranslated; each other cell holds its
                // translation into that column's language.
                table.Rows.Add(languageCodes.Select((code, i) => i == 0 ? text : resources.Translate(text, code)).ToArray<object>());
            }

            return table;
        }

        public byte[] Export(DigitalMenuResources resources)
        {
            var location = System.IO.Path.Combine(environment.ApplicationLocation, EXPORT_TEMPLATE);
            // GetTempFileName creates an empty file, which is why the copy below must overwrite.
            var tempFile = System.IO.Path.GetTempFileName();
            try
            {
                fileSystem.CopyFile(location, tempFile, true);
                return excel.AddTableAndGetBytes(tempFile, CreateTable(resources));
            }
            finally
            {
                // Runs whether the copy or the export succeeded or failed.
                if (fileSystem.ExistsFile(tempFile))
                {
                    fileSystem.DeleteFile(tempFile);
                }
            }
        }
    }
}
