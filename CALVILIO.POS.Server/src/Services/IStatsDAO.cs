/*
 * Returns statistics as a single StatusNotification, with no parameters.
 */
using CALVILIO.POS.Infrastructure.Proxies;

namespace CALVILIO.POS.Server.Services
{
	public interface IStatsDAO
	{
		StatusNotification GetStats();
	}
}
