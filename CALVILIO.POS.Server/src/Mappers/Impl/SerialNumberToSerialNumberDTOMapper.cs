/*
 * Copies a serial number's number and series name into the DTO used with ticket data, with no
 * lookups or changes.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SerialNumberToSerialNumberDTOMapper : IMapper<SerialNumber, SerialNumberDTO>
    {
        public SerialNumberDTO Map(SerialNumber source)
        {
            return new SerialNumberDTO
            {
                Number = source.Number,
                SerieName = source.SerieName
            };
        }
    }
}
