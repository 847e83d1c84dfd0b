/*
 * Writes POS documents as XML files into a configured folder and validates XML content for import.
 * The constructor reads three server settings once: whether auto export is on, the target folder,
 * and whether filenames get a timestamp prefix. Each ExportToFile overload returns when auto
 * export is off and throws when the license check fails. Otherwise it builds a filename from the
 * document's series and number, or from workplace and id, and passes the document's model to
 * WriteXml. WriteXml places that model under a named element inside an Export root, cleans the
 * filename and writes indented UTF-8 XML.
 */
#region Using Directives

using System.Text;
using System.Xml;
using System.Xml.Linq;

using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;

#endregion

namespace CALVILIO.POS.Server.IntegrationServices.Impl;

public class XmlIntegrationService : IntegrationService<XDocument>, IXmlIntegrationService
{
    #region Fields

    private readonly IModelWriter<XDocument> modelWriter;
    private readonly IBalanceReportGenerator generator;
    private readonly ISupplierRepository supplierRepository;
    private readonly IPurchaseOrderRepository purchaseOrderRepository;
    private readonly bool autoExport;
    private readonly string exportPath;
    private readonly bool includeDateTimePrefix;

    #endregion

    #region Constructors

    public XmlIntegrationService(
        IIntegrationServicesComponentFactory factory,
        IObjectPersister<CALVILIO.POS.Infrastructure.Configuration.ServerSettings> settingsStore,
        IBalanceReportGenerator generator,
        ILicenseManager licenseManager,
        IMachineIdGenerator machineIdGenerator,
        IParser<XDocument> parser,
        IModelWriter<XDocument> modelWriter,
        ISupplierRepository supplierRepository,
        IPurchaseOrderRepository purchaseOrderRepository) : base(factory, licenseManager, machineIdGenerator, parser)
    {
        this.generator = generator;
        this.modelWriter = modelWriter;
        this.supplierRepository = supplierRepository;
        this.purchaseOrderRepository = purchaseOrderRepository;

        // Loaded only here, so a settings change reaches only services created afterwards.
        var settings = settingsStore.Load();
        this.includeDateTimePrefix = settings.IntregrationServicesIncludeDatetimePrefix;
        this.exportPath = settings.IntegrationServicesAutoExportFolder;
        this.autoExport = settings.EnableIntegrationServicesAutoExport;
    }

    #endregion

    #region Protected Members
    protected override XDocument CreateDocumentToExport()
    {
        return
            new XDocument(
                new XDeclaration("1.0", "utf-8", "yes"),
                new XElement("Export"));
    }

    protected override string ConvertDocumentToString(XDocument document)
    {
        return document.ToStringWithDeclaration();
    }

    #endregion

    #region Public Members

    #region Validation

    /// <summary>
    /// An invalid license is reported before any parsing, and a parse failure is returned as is.
    /// Otherwise every importer from the factory validates the document and all must succeed; the
    /// FailureMessage of every importer, successful ones included, is joined with CRLF.
    /// </summary>
    public ImportResult Validate(string xmlContent)
    {
        if (!this.HasValidLicense())
        {
            return InvalidLicenseResult();
        }

        var result = this.TryGetDocumentToImport(xmlContent, out var document);

        if (!result.Success)
        {
            return result;
        }

        // ToArray runs every importer, so all messages are gathered instead of stopping at the
        // first failure.
        var outcome = this.factory.CreateImporters<XDocument>().Select(x => x.ValidateFrom(document)).ToArray();

        if (outcome.All(x => x.Success))
        {
            return ImportResult.Valid();
        }

        return ImportResult.Failure(string.Join("\r\n", outcome.Select(x => x.FailureMessage).ToArray()));
    }

    #endregion

    #region Exporter

    public void ExportToFile(Invoice invoice)
    {
        // Checked before the license, so with export off nothing throws even without a valid
        // license; every overload keeps this order.
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        // Number is zero-padded to six digits: series A with number 42 gives Invoice-A-000042.xml.
        var filename = $"Invoice-{invoice.SerialNumber.SerieName}-{invoice.SerialNumber.Number:D6}.xml";

        this.WriteXml(filename, "Invoices", invoice.ToModel());
    }

    public void ExportToFile(PosCloseOut closeOut)
    {
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        // Workplace id 3 and close-out id 17 give PosCloseOut-000003-000017.xml.
        var filename = $"PosCloseOut-{closeOut.Pos.Workplace.Id:D6}-{closeOut.Id:D6}.xml";

        this.WriteXml(filename, "PosCloseOuts", PosCloseOutExporter<XDocument>.ToModel(closeOut));
    }

    public void ExportToFile(SystemCloseOut closeOut)
    {
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        var filename = $"SystemCloseOut-{closeOut.Workplace.Id:D6}-{closeOut.Number:D6}.xml";
        // The balance report is generated for the user who closed out and is exported with the
        // close-out.
        var generatedReport = this.generator.GenerateSystem(closeOut, closeOut.CloserUser);

        this.WriteXml(filename, "SystemCloseOuts", SystemCloseOutExporter<XDocument>.ToModel(closeOut, generatedReport));
    }

    public void ExportToFile(CashTransaction transaction)
    {
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        var filename = $"CashTransaction-{transaction.Pos.Group.Workplace.Id:D6}-{transaction.Id:D6}.xml";

        this.WriteXml(filename, "CashTransactions", CashTransactionExporter<XDocument>.ToModel(transaction));
    }

    public void ExportToFile(DeliveryNote deliveryNote)
    {
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        var filename = $"DeliveryNote-{deliveryNote.SerialNumber.SerieName}-{deliveryNote.SerialNumber.Number:D6}.xml";

        this.WriteXml(filename, "DeliveryNotes", deliveryNote.ToModel());
    }

    public void ExportToFile(SalesOrder salesOrder)
    {
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        var filename = $"SalesOrder-{salesOrder.SerialNumber.SerieName}-{salesOrder.SerialNumber.Number:D6}.xml";

        this.WriteXml(filename, "SalesOrders", salesOrder.ToModel());
    }

    public void ExportToFile(PurchaseOrder purchaseOrder)
    {
        if (!this.autoExport)
        {
            return;
        }

        // Drafts are skipped before the license check, so they never throw.
        if (purchaseOrder.Status == PurchaseOrderStatus.Draft)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        var filename = $"PurchaseOrder-{purchaseOrder.SerialNumber.SerieName}-{purchaseOrder.SerialNumber.Number:D6}.xml";

        this.WriteXml(filename, "PurchaseOrders", PurchaseOrderExporter<XDocument>.ToModel(purchaseOrder));
    }

    public void ExportToFile(IncomingDeliveryNote incomingDeliveryNote)
    {
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        var filename = $"IncomingDeliveryNote-{incomingDeliveryNote.SerialNumber.SerieName}-{incomingDeliveryNote.SerialNumber.Number:D6}.xml";

        // Supplier lookup by id and purchase-order lookup by line id are passed as delegates to
        // the model conversion.
        this.WriteXml(filename, "IncomingDeliveryNotes", incomingDeliveryNote.ToModel(this.supplierRepository.FindById, this.purchaseOrderRepository.FindByLineId));
    }

    public void ExportToFile(PurchaseInvoice purchaseInvoice)
    {
        if (!this.autoExport)
        {
            return;
        }

        if (!this.HasValidLicense())
        {
            throw InvalidLicenseException();
        }

        var filename = $"PurchaseInvoice-{purchaseInvoice.SerialNumber.SerieName}-{purchaseInvoice.SerialNumber.Number:D6}.xml";

        this.WriteXml(filename, "PurchaseInvoices", PurchaseInvoiceExporter<XDocument>.ToModel(purchaseInvoice, this.supplierRepository.FindById, this.purchaseOrderRepository.FindByLineId));
    }

    /// <summary>
    /// A fresh document is built for each export, so each file holds one model.
    /// </summary>
    private void WriteXml<TModel>(string filename, string parentElement, TModel data)
    {
        var document = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), new XElement("Export"));
        this.modelWriter.WriteTo(document, parentElement, data.AsArray());

        if (this.includeDateTimePrefix)
        {
            // The prefix is the current time to the second in yyyyMMddHHmmss form plus an
            // underscore, so files sort by export time.
            filename = $"{SystemTime.NowTruncToSeconds():yyyyMMddHHmmss}_{filename}";
        }

        // Runs after prefixing, so it also covers series names.
        filename = SanitizeFileName(filename);

        using var writer = new XmlTextWriter(Path.Combine(this.exportPath, filename), Encoding.UTF8);

        writer.Formatting = Formatting.Indented;

        document.WriteTo(writer);
    }

    /// <summary>
    /// Every character that Path.GetInvalidFileNameChars reports becomes an underscore: series A/B
    /// gives Invoice-A_B-000042.xml.
    /// </summary>
    private string SanitizeFileName(string filename)
    {
        var sanitized = new StringBuilder(filename);

        foreach (var invalidCharacter in Path.GetInvalidFileNameChars())
        {
            _ = sanitized.Replace(invalidCharacter, '_');
        }

        return sanitized.ToString();
    }
    #endregion

    #endregion
}
