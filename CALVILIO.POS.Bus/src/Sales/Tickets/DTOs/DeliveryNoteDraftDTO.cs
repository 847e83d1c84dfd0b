/*
 * Holds draft notes, a serial number and a delivery address, all preset to empty values so none is
 * null.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class DeliveryNoteDraftDTO
    {
        public DeliveryNoteDraftDTO()
        {
            Notes = "";
            SerialNumber = new SerialNumberDTO();
            DeliveryAddress = new AddressDTO();
        }

        public string Notes { get; set; }
        public SerialNumberDTO SerialNumber { get; set; }
        public AddressDTO DeliveryAddress { get; set; }
    }
}
