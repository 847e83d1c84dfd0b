/*
 * Wraps a QR image as base64 text, rejecting null; Null is a shared instance holding an empty
 * string.
 */
using CALVILIO.Common.DBC;
using System;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class QRPrintData
    {
        /// <summary>
        /// Other code detects absent QR data by comparing against this single instance.
        /// </summary>
        public static QRPrintData Null = new NullScanAndPayPrintData();

        public QRPrintData(String qrAsBase64)
        {
            Check.Require(qrAsBase64 != null, "El QR en base64 no puede ser nulo");
            QRAsBase64 = qrAsBase64;
        }

        public string QRAsBase64 { get; private set; }

        private class NullScanAndPayPrintData : QRPrintData
        {
            public NullScanAndPayPrintData() : base("")
            {
            }
        }
    }
}
