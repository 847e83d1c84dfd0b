/*
 * Declares a parameterless Start and Stop pair for hosting the server.
 */
namespace CALVILIO.POS.Server.Services
{
	public interface IServerHost
	{
		void Start();
		void Stop();
	}
}
