/*
 * Start, Awake and Stop lifecycle for the occupancy stats registry, all without arguments.
 */
using System.ServiceModel;
using CALVILIO.POS.ApplicationCore;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Services
{
	public interface IOccupancyStatsRegistryManager
	{
		void Start();

		void Awake();

		void Stop();
	}
}
