/*
 * Abstracts scales that read a weight from a serial port, reporting success as a bool.
 */
namespace CALVILIO.POS.Infrastructure.System
{
	using global::System.IO.Ports;

	public interface IScale
	{
		bool TryReadWeight(SerialPort port, out decimal weight);
	}
}
