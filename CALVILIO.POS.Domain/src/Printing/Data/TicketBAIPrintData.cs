/*
 * Holds the TicketBAI identifier and the QR image as a base64 string for printing, and rejects
 * null for either value.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class TicketBAIPrintData
    {
        /// <summary>
        /// A shared instance whose identifier and QR are both empty strings, usable where no
        /// TicketBAI data exists in place of a null reference.
        /// </summary>
        public static TicketBAIPrintData Null = new NullTicketBAIPrintData();

        public TicketBAIPrintData(string idTicketBai, string qrAsBase64)
        {
            Check.Require(idTicketBai != null, "El ID de TicketBAI no puede ser nulo.");
            Check.Require(qrAsBase64 != null, "El QR en base64 no puede ser nulo");

            IdTicketBAI = idTicketBai;
            QRAsBase64 = qrAsBase64;
        }

        public string IdTicketBAI { get; private set; }

        public string QRAsBase64 { get; private set; }

        private class NullTicketBAIPrintData : TicketBAIPrintData
        {
            public NullTicketBAIPrintData()
                : base("", "")
            {
            }
        }
    }
}
