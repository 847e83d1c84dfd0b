/*
 * Request and response message pairs for producing documents as bytes. They cover delivery note,
 * invoice and sales order PDFs bundled in a zip, invoice PDFs returned as separate files, a zip
 * for scan-and-pay QR output, and an Excel of working periods. Each request carries ids or filters
 * and each response carries the produced content, so a handler reads one type and fills the other.
 * Constructors set arrays to empty and ids to 0, so a freshly built message holds no null array,
 * though the public setters still accept null.
 */
namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    using System;
    using SystemManagement.DTOs;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Common;
    using CALVILIO.POS.Bus.Reporting.DTOs;

    [TypeScriptMessage]
    public class GenerateDeliveryNotePdfsZipRequest : AbstractMessage
    {
        /// <summary>
        /// An empty DeliveryNoteIds and a TemplateId of 0 are what a receiver sees until the sender
        /// fills both in; nothing in this class checks them.
        /// </summary>
        public GenerateDeliveryNotePdfsZipRequest()
        {
            DeliveryNoteIds = [];
            TemplateId = 0;
        }

        public int[] DeliveryNoteIds { get; set; }
        public int TemplateId { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateDeliveryNotePdfsZipResponse : AbstractMessage
    {
        public GenerateDeliveryNotePdfsZipResponse()
        {
            File = [];
        }

        public byte[] File { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateInvoicePdfsRequest : AbstractMessage
    {
        /// <summary>
        /// Takes the same inputs as GenerateInvoicePdfsZipRequest, but its response returns Files
        /// as separate FileContentDTO entries instead of one zipped byte array.
        /// </summary>
        public GenerateInvoicePdfsRequest()
        {
            InvoiceIds = [];
            TemplateId = 0;
        }

        public int[] InvoiceIds { get; set; }
        public int TemplateId { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateInvoicePdfsResponse : AbstractMessage
    {
        public GenerateInvoicePdfsResponse()
        {
            Files = [];
        }

        public FileContentDTO[] Files { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateInvoicePdfsZipRequest : AbstractMessage
    {
        public GenerateInvoicePdfsZipRequest()
        {
            InvoiceIds = [];
            TemplateId = 0;
        }

        public int[] InvoiceIds { get; set; }
        public int TemplateId { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateInvoicePdfsZipResponse : AbstractMessage
    {
        public GenerateInvoicePdfsZipResponse()
        {
            File = [];
        }

        public byte[] File { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateSalesOrderPdfsZipRequest : AbstractMessage
    {
        public GenerateSalesOrderPdfsZipRequest()
        {
            SalesOrderIds = [];
            TemplateId = 0;
        }

        public int[] SalesOrderIds { get; set; }
        public int TemplateId { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateSalesOrderPdfsZipResponse : AbstractMessage
    {
        public GenerateSalesOrderPdfsZipResponse()
        {
            File = [];
        }

        public byte[] File { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateScanAndPayQRZipRequest : AbstractMessage
    {
        /// <summary>
        /// PriceListId is the only nullable id here and starts as null rather than 0.
        /// DigitalMenuMode starts at ScanAndPay, so a sender that sets only the ids still sends
        /// ScanAndPay mode.
        /// </summary>
        public GenerateScanAndPayQRZipRequest()
        {
            DigitalMenuId = 0;
            SaleCenterId = 0;
            WorkplaceId = 0;
            PriceListId = null;
            DigitalMenuMode = DigitalMenuMode.ScanAndPay;
        }

        public int DigitalMenuId { get; set; }
        public int SaleCenterId { get; set; }
        public int WorkplaceId { get; set; }
        public int? PriceListId { get; set; }
        public DigitalMenuMode DigitalMenuMode{ get; set; }
    }

    [TypeScriptMessage]
    public class GenerateScanAndPayQRZipResponse : AbstractMessage
    {
        public GenerateScanAndPayQRZipResponse()
        {
            File = [];
        }

        public byte[] File { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateWorkingPeriodsExcelRequest : AbstractMessage
    {
        /// <summary>
        /// From and To both start at DateTime.MinValue, so a request sent without dates carries a
        /// zero-length range at MinValue. ExcludeEmptyPeriods starts false.
        /// </summary>
        public GenerateWorkingPeriodsExcelRequest()
        {
            UserIds = [];
            WorkplaceIds = [];
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            ExcludeEmptyPeriods = false;
        }

        public int[] UserIds { get; set; }
        public int[] WorkplaceIds { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public bool ExcludeEmptyPeriods { get; set; }
    }

    [TypeScriptMessage]
    public class GenerateWorkingPeriodsExcelResponse : AbstractMessage
    {
        /// <summary>
        /// FileName starts as string.Empty and FileContent as an empty array. This gives the
        /// response a name slot alongside the bytes, while the other responses here carry bytes
        /// only.
        /// </summary>
        public GenerateWorkingPeriodsExcelResponse()
        {
            FileName = string.Empty;
            FileContent = [];
        }

        public string FileName { get; set; }
        public byte[] FileContent { get; set; }
    }
}
