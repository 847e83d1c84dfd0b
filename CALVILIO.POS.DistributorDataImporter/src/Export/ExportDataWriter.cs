using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.ExcelIntegration;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using System;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Export
{
    /// <summary>
    /// Builds the workbook by copying the template to a temp file, adding each exporter's sheet,
    /// and returning the file bytes.
    /// </summary>
    public class ExportDataWriter : IExportDataWriter
    {
        private const string EXPORT_TEMPLATE = "xlsx.export.template";

        private readonly IFileSystem fileSystem;
        private readonly IExcelGateway excel;
        private readonly ServerSettings settings;
        private readonly ITableExporter[] exporters;
        private readonly LicenseContainer licenseContainer;
        
        public ExportDataWriter(IFileSystem fileSystem, IExcelGateway excel, ITableExporter[] exporters, IObjectPersister<ServerSettings> settingsStore, LicenseContainer licenseContainer)
        {
            this.fileSystem = fileSystem;
            this.excel = excel;
            this.exporters = exporters;
            this.licenseContainer = licenseContainer;
            // Settings are loaded once here, so every export from this instance uses the values
            // read at construction.
            settings = settingsStore.Load();
        }

        public byte[] ExportToBytes()
        {
            string fileName = Path.GetTempFileName();
            try
            {
                SetupTemplate(fileName);
                // ToArray runs all exporters before any sheet is written, so a failing exporter
                // aborts before the file is changed.
                exporters.Where(exp => IsValidForLicenseType(exp.GetType()))
                         .Select(x => x.GetTableToExport(settings))
                         .ToArray()
                         .Each(maybeTable => maybeTable.Apply(table => excel.AddTable(fileName, table)));
                return fileSystem.ReadAllBytes(fileName);
            }
            finally
            {
                // The temp file is removed even when the template copy or a sheet write throws.
                if (fileSystem.ExistsFile(fileName))
                    fileSystem.DeleteFile(fileName);
            }
        }

        private void SetupTemplate(string fileName)
        {
            string sourceFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, EXPORT_TEMPLATE);
            fileSystem.CopyFile(sourceFile, fileName, true);
        }

        private bool IsValidForLicenseType(Type type)
        {
            // Under the lite licence, exporters marked NotInLite are skipped; every other licence
            // exports all.
            if (licenseContainer.LicenseType != LicenseType.Lite) return true;
            return type.GetCustomAttributes(typeof(NotInLiteAttribute), false).Length == 0;
        }
    }
}
