/*
 * Sends raw bytes to the printer with the given name.
 */
namespace CALVILIO.POS.Domain.Infrastructure
{
	public interface IPrinter
	{
		void Print(string printerName, byte[] data);
	}
}
