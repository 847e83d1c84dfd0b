/*
 * Builds the QR payloads printed on receipts: scan-and-pay links, links for requesting a standard
 * invoice, and bare global ids. Each public Create method checks the print template flags and
 * workplace settings, builds a URL from the server settings read at construction, and passes it to
 * the QR generator. It returns QRPrintData.Null when the QR should not be printed.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.SmartMenu;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
    public class QrPrintDataFactory : IQrPrintDataFactory
    {
        private readonly ServerSettings settings;
        private readonly IQRGenerator qrGenerator;
        private readonly ISmartMenuLocationCodeProvider locationCodeProvider;

        public QrPrintDataFactory(IObjectPersister<ServerSettings> settingsStore, IQRGenerator qrGenerator, ISmartMenuLocationCodeProvider locationCodeProvider)
        {
            // Settings are read once here, so a stored setting changed later is not seen until a
            // new instance is built.
            this.settings = settingsStore.Load();
            this.qrGenerator = qrGenerator;
            this.locationCodeProvider = locationCodeProvider;
        }


        public QRPrintData CreateForScanAndPay(Ticket ticket, PrintTemplate printTemplate)
        {
            if (!printTemplate.Parameters.ShowScanAndPayQR) return QRPrintData.Null;
            var url = CreateScanAndPayUrl(ticket, printTemplate.Parameters.ScanAndPayDigitalMenuGlobalId);
            return new QRPrintData(qrGenerator.GenerateEscPosQR(url));
        }

        public QRPrintData CreateForStandardInvoice(Invoice invoice, PrintTemplate printTemplate)
        {
            // Basic invoices with the template flag on pass; refunds and workplaces without a
            // download invoice template id are turned away by the next two checks.
            if (!invoice.Type.IsBasic() || !printTemplate.Parameters.ShowCreateStandardInvoiceQR) return QRPrintData.Null;
            if (invoice.Type.IsRefund()) return QRPrintData.Null;
            if (!invoice.Pos.Workplace.SmartMenuPaymentSettings.DownloadInvoiceTemplateId.HasValue) return QRPrintData.Null;
            var url = CreateStandardInvoiceUrl(invoice, printTemplate.Parameters.CreateStandardInvoiceDigitalMenuGlobaId);
            return new QRPrintData(qrGenerator.GenerateEscPosQR(url));
        }

        public QRPrintData CreateForStandardInvoice(Ticket ticket, PrintTemplate printTemplate)
        {
            if (!printTemplate.Parameters.ShowCreateStandardInvoiceQR) return QRPrintData.Null;
            // The ticket overload has no invoice type to check, and the workplace comes from the
            // POS that opened the ticket.
            if (!ticket.OpenerPos.Workplace.SmartMenuPaymentSettings.DownloadInvoiceTemplateId.HasValue) return QRPrintData.Null;
            var url = CreateStandardInvoiceUrl(ticket, printTemplate.Parameters.CreateStandardInvoiceDigitalMenuGlobaId);
            return new QRPrintData(qrGenerator.GenerateEscPosQR(url));
        }

        public QRPrintData CreateForGlobalId(Guid globalId)
        {
            // The default hyphenated Guid format is encoded here, unlike the 32-digit "N" form
            // used in the invoice URLs.
            return new QRPrintData(qrGenerator.GenerateEscPosQR(globalId.ToString()));
        }

        private string CreateScanAndPayUrl(Ticket ticket, string digitalMenuGlobalId)
        {

            var paymentLocation = new SmartMenuPaymentLocation
            {
                SaleCenterId = ticket.Location.SaleCenterId,
                SaleCenterName = ticket.Location.SaleCenterName,
                SaleLocationName = ticket.Location.SaleLocationName
            };
            // The code combines the opening workplace's global id with the ticket's sale center
            // and sale location.
            var locationCode = locationCodeProvider.GenerateLocationCode(ticket.OpenerPos.Workplace.GlobalId, paymentLocation);
            return settings.GetSmartMenuScanAndPayUrl(digitalMenuGlobalId, locationCode);
        }

        public string CreateStandardInvoiceUrl(Invoice invoice, string digitalMenuGlobalId)
        {
            // A single-ticket invoice must hold exactly one Ticket item, or Single throws. Any
            // other content type is read as delivery notes, and the last note's ticket is used: an
            // invoice of three delivery notes links to the third note's ticket.
            var ticket = invoice.ContentType == InvoiceContentType.SingleTicket ? invoice.Items.Cast<Ticket>().Single() : invoice.Items.Cast<DeliveryNote>().Last().Ticket;
            return settings.GetCreateStandandardInvoiceUrl(digitalMenuGlobalId, invoice.Pos.Workplace.GlobalId, ticket.GlobalId.ToString("N"));
        }

        private string CreateStandardInvoiceUrl(Ticket ticket, string digitalMenuGlobalId)
        {
            return settings.GetCreateStandandardInvoiceUrl(digitalMenuGlobalId, ticket.OpenerPos.Workplace.GlobalId, ticket.GlobalId.ToString("N"));
        }
    }
}
