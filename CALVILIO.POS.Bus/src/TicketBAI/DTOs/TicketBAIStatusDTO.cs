/*
 * Status object grouping a ManufacturerDTO, a SoftwareDTO, an array of CertificateInfoDTO and a
 * TicketBAIEnvironment value; the constructor fills each reference with a new object or empty
 * array and sets Environment to Test.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.TicketBAI.DTOs
{
    public class TicketBAIStatusDTO
    {
        public TicketBAIStatusDTO()
        {
            Manufacturer = new ManufacturerDTO();
            Software = new SoftwareDTO();
            Certificates = new CertificateInfoDTO[0];
            Environment = TicketBAIEnvironment.Test;
        }

        public ManufacturerDTO Manufacturer { get; set; }
        public SoftwareDTO Software { get; set; }
        public CertificateInfoDTO[] Certificates { get; set; }
        public TicketBAIEnvironment Environment { get; set; }
    }
}
