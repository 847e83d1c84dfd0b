/*
 * Declares a parameterless Start and Stop pair for sales order auto-preparation.
 */
namespace CALVILIO.POS.Server.Services
{
	public interface ISalesOrderAutoPrepareManager
	{
		void Start();
		void Stop();
	}
}
