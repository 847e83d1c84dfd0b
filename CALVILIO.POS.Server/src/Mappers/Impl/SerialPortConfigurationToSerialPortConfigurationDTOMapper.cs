/*
 * Copies a serial port configuration into its DTO field for field: port name, baud rate, data
 * bits, parity, stop bits and handshake. Nothing is converted or validated.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SerialPortConfigurationToSerialPortConfigurationDTOMapper : IMapper<SerialPortConfiguration, SerialPortConfigurationDTO>
    {
        public SerialPortConfigurationDTO Map(SerialPortConfiguration source)
        {
            return new SerialPortConfigurationDTO
            {
                BaudRate = source.BaudRate,
                DataBits = source.DataBits,
                Handshake = source.Handshake,
                Parity = source.Parity,
                PortName = source.PortName,
                StopBits = source.StopBits
            };
        }
    }
}
