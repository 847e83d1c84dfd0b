/*
 * Start, Stop and Awake lifecycle for online reservations; each takes nothing and returns nothing.
 */
using System.ServiceModel;
using CALVILIO.POS.ApplicationCore;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Services
{
	public interface IOnlineReservationManager
	{
		void Start();
		void Stop();
		void Awake();
	}
}
