/*
 * Entry point for integration imports and exports over one document type. Each public operation
 * first asks the license manager for an "IntegrationServices" license for this machine. Import
 * returns a failed result when there is none, while the exports throw a LicenseException, unless
 * ExportAllToString is called with requireLicense false. Import parses the text and runs every
 * importer from the factory in order under the IntegrationServices domain-event profile, stopping
 * at the first failure. Each export creates an empty document, lets the chosen exporters fill it
 * and converts it to a string. Every export except opened tickets also writes that string to the
 * integration log.
 */
using CALVILIO.POS.Infrastructure.Configuration;
namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Events;
    using CALVILIO.POS.Bus.IntegrationServices.DTOs;
    using CALVILIO.POS.Licensing;
    using log4net;
    using System;
    using System.Linq;

    public abstract class IntegrationService<TDocument> 
    {
        /// <summary>
        /// The full text of every imported and exported document is written to this named logger at
        /// debug level.
        /// </summary>
        private readonly ILog integrationLogger = LogManager.GetLogger("IntegrationServiceLog");

        private readonly ILicenseManager licenseManager;
        private readonly IMachineIdGenerator machineIdGenerator;

        protected readonly IIntegrationServicesComponentFactory factory;
        private readonly IParser<TDocument> parser;

        protected abstract TDocument CreateDocumentToExport();
        protected abstract string ConvertDocumentToString(TDocument document);
        
        protected IntegrationService(IIntegrationServicesComponentFactory factory, ILicenseManager licenseManager, IMachineIdGenerator machineIdGenerator, IParser<TDocument> parser)
        {
            this.licenseManager = licenseManager;
            this.machineIdGenerator = machineIdGenerator;
            this.parser = parser;
            this.factory = factory;
        }

        public ImportResult Import(string xmlContent)
        {
            // The license is checked before the content is logged or parsed.
            if (!HasValidLicense())
            {
                return InvalidLicenseResult();
            }

            integrationLogger.DebugFormat("Importando documento\r\n\r\n{0}\r\n\r\n", xmlContent);

            // The profile scope covers parsing and every importer, and ends on each return path.
            using (DomainEvents.UseProfile(DomainEventProfile.IntegrationServices))
            {
                TDocument document;
                ImportResult result = TryGetDocumentToImport(xmlContent, out document);
                if (!result.Success)
                {
                    return result;
                }

                // Importers run in the array's order; on a failure the importers that already ran
                // are not undone here, and the later ones never run.
                IImporter<TDocument>[] importers = factory.CreateImporters<TDocument>();

                foreach (IImporter<TDocument> importer in importers)
                {
                    result = importer.ImportFrom(document);
                    if (!result.Success)
                    {
                        return result;
                    }
                }

                return ImportResult.Valid();
            }
        }

        public string ExportAllToString(ExportDataParamsDTO @params, bool requireLicense = true)
        {
            if (requireLicense && !HasValidLicense())
            {
                throw InvalidLicenseException();
            }

            IExporter<TDocument>[] exporters = factory.CreateExporters<TDocument>();

            // Array covariance lets the exporters be checked through their ICanExportType view.
            // An unknown type name rejects the whole request before anything is exported.
            AssertAllTypesAreExportable(exporters, @params.Types);

            // A null Types list keeps every exporter; otherwise an exporter is kept if it accepts
            // at least one listed name. An empty list passes the check above but keeps no
            // exporter, so the document stays empty.
            IExporter<TDocument>[] exportersToUse = exporters.Where(exporter => @params.Types == null || @params.Types.Any(exporter.CanExport)).ToArray();
            TDocument document = this.CreateDocumentToExport();

            foreach (var exporter in exportersToUse)
            {
                exporter.ExportTo(document, @params);
            }

            return this.LogExport(document);
        }

        public string ExportProductImagesToString(int[] productIds)
        {
            if (!HasValidLicense())
            {
                throw InvalidLicenseException();
            }

            TDocument output = this.CreateDocumentToExport();
            IProductImagesExporter<TDocument> exporter = factory.CreateProductImagesExporter<TDocument>();

            exporter.ExportTo(output, productIds);

            return this.LogExport(output);
        }

        public string ExportMasterDataToString(ExportMasterDataParamsDTO @params)
        {
            if (!HasValidLicense())
            {
                throw InvalidLicenseException();
            }

            IMasterDataExporter<TDocument>[] exporters = factory.CreateMasterExporters<TDocument>();

            // The same name check as in ExportAllToString, applied to the master-data exporters
            // before any of them writes.
            AssertAllTypesAreExportable(exporters, @params.Types);

            IMasterDataExporter<TDocument>[] exportersToUse = exporters.Where(exporter => @params.Types == null || @params.Types.Any(exporter.CanExport)).ToArray();
            TDocument document = this.CreateDocumentToExport();

            foreach (var exporter in exportersToUse)
            {
                exporter.ExportTo(document, @params);
            }

            return this.LogExport(document);
        }

        public string ExportOpenedTickets(ExportOpenedTicketsParamsDTO @params)
        {
            if (!HasValidLicense())
            {
                throw InvalidLicenseException();
            }

            TDocument document = CreateDocumentToExport();

            IOpenedTicketsExporter<TDocument> exporter = factory.CreateOpenedTicketsExporter<TDocument>();
            exporter.ExportTo(document, @params);

            // Converted directly instead of through LogExport, so this output is not written to
            // the integration log.
            return ConvertDocumentToString(document);
        }

        /// <summary>
        /// For example, with Types ["Invoices", "Foo"] and no exporter accepting "Foo", the
        /// exception lists "Foo"; a null list skips the check.
        /// </summary>
        private void AssertAllTypesAreExportable(ICanExportType[] allExporters, string[] types)
        {
            if (types == null)
            {
                return;
            }

            string[] invalidTypes = types.Where(type => !allExporters.Any(exporter => exporter.CanExport(type))).ToArray();
            if (invalidTypes.Any())
            {
                throw new ArgumentException("Los siguientes tipos de datos no son válidos para exportar: {0}".F(string.Join(", ", invalidTypes)));
            }
        }

        private string LogExport(TDocument document)
        {
            string content = ConvertDocumentToString(document);
            this.integrationLogger.DebugFormat("Exportado documento\r\n\r\n{0}\r\n\r\n", content);

            return content;
        }

        /// <summary>
        /// Any parser exception becomes a failed result carrying its message, and the out value is
        /// then default(TDocument).
        /// </summary>
        protected ImportResult TryGetDocumentToImport(string content, out TDocument elements)
        {
            try
            {
                elements = this.parser.Parse(content);
                return ImportResult.Valid();
            }
            catch (Exception error)
            {
                elements = default(TDocument);
                return ImportResult.Failure(error.Message, error);
            }
        }

        protected bool HasValidLicense()
        {
            // A machine id is generated on every license request and is not cached.
            string machineId = this.machineIdGenerator.Generate();

            return this.licenseManager.RequestLicense("IntegrationServices", machineId);
        }

        protected static ImportResult InvalidLicenseResult()
        {
            return ImportResult.Failure(Localize.Text(Res.Msg.MSG_THERE_ARENT_LICENSES_AVAILABLE_FOR_MODULE, ModuleNames.GetDescription("IntegrationServices")));
        }

        /// <summary>
        /// Returns the exception instead of throwing it, so each caller throws it itself with a
        /// throw statement.
        /// </summary>
        protected LicenseException InvalidLicenseException()
        {
            return new LicenseException(Localize.Text(Res.Msg.MSG_THERE_ARENT_LICENSES_AVAILABLE_FOR_MODULE, ModuleNames.GetDescription("IntegrationServices")), LicenseErrorType.AbortOperation);
        }
    }
} // namespace CALVILIO.POS.Server.IntegrationServices.Impl
