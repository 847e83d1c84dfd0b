/*
 * Tries to read a decimal weight from a scale on a serial port.
 */
using System.IO.Ports;

namespace CALVILIO.POS.Infrastructure.Scale
{
    public interface IScale
    {
        bool TryReadWeight(SerialPort port, out decimal weight);
    }
}
