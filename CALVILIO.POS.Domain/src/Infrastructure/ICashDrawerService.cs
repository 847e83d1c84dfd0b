/*
 * Opens the cash drawer attached to the printer with the given name.
 */
namespace CALVILIO.POS.Domain.Infrastructure
{
	public interface ICashdrawerService
	{
		void Open(string printerName);
	}
}
