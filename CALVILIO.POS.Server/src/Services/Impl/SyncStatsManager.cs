/*
 * Runs two background reporting jobs on timers. Every six hours it sends encrypted
 * installed-license information, and then encrypted sync statistics, to the license and
 * sync-status services. Once a day it passes the same statistics to telemetry. Both jobs start
 * after a random delay and run inside a unit of work with a transaction. Each job logs and
 * swallows its own errors, so one failure never stops the timers or the other job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using log4net;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.Services.Impl
{
	public partial class SyncStatsManager : ISyncStatsManager
	{
		private static readonly TimeSpan TELEMETRY_TRACKING_INTERVAL = TimeSpan.FromDays(1);
		private static readonly TimeSpan LICENSE_SERVER_INTERVAL = TimeSpan.FromHours(6);

		/// <summary>
		/// Used only in Start to pick the random start delays.
		/// </summary>
		private readonly Random random;
		/// <summary>
		/// An empty list means the manager is stopped. Start refuses to run on a non-empty list,
		/// and Stop empties it.
		/// </summary>
		private readonly List<Timer> timers;
		private readonly ILog log;
		private readonly ControlWebServiceProxy proxy;
		private readonly SyncStatusWebServiceProxy syncStatusWebServiceProxy;
		private readonly IContractInformationProvider contractInformationProvider;
		private readonly ISyncStatusInformationProvider syncStatusInformationProvider;
		private readonly ISyncStats syncStats;
		private readonly ITelemetry telemetry;

		public SyncStatsManager(IObjectPersister<ServerSettings> settingsPersister, 
								IContractInformationProvider contractInformationProvider, ILog log,
								ISyncStatusInformationProvider syncStatusInformationProvider, ISyncStats syncStats,
								ITelemetry telemetry)
		{
			this.log = log;
			this.syncStatusInformationProvider = syncStatusInformationProvider;
			this.syncStats = syncStats;
			this.telemetry = telemetry;
			this.contractInformationProvider = contractInformationProvider;

			proxy = new ControlWebServiceProxy(settingsPersister.Load().AgoraUpdateUrl);
			syncStatusWebServiceProxy = new SyncStatusWebServiceProxy(settingsPersister.Load().SyncStatusUrl);
			random = new Random();
			timers = new List<Timer>();
		}

		public void Start()
		{
			TimeSpan GetDueTime()
			{
				// Random.Next(1, 20) returns 1 to 19, so the delay is 10 to 190 seconds in steps
				// of 10. For example, 7 gives 70 s. Each timer draws its own delay.
				return TimeSpan.FromSeconds(random.Next(1, 20) * 10);
			}

			if (timers.Count > 0)
			{
				throw new InvalidOperationException("SyncStatsManager ya ha sido iniciado");
			}
			timers.Add(new Timer(_ => SendInfoToLicenseServer(), null, GetDueTime(), LICENSE_SERVER_INTERVAL));
			timers.Add(new Timer(_ => SendStatsToTelemetry(), null, GetDueTime(), TELEMETRY_TRACKING_INTERVAL));
		}

		private void SendInfoToLicenseServer()
		{
			// Both methods catch their own exceptions, so the analytics are still sent when the
			// license call fails.
			SendInstalledLicensesToLicenseServer();
			SendAnalyticsToLicenseServer();
		}

		private void SendInstalledLicensesToLicenseServer()
		{
			try
			{
				using (UnitOfWork.Start())
				{
					// The commit happens only after the proxy call returns. An exception skips the
					// commit and is logged below.
					using (var transaction = UnitOfWork.Current.BeginTransaction())
					{
						string request = contractInformationProvider.GetEncryptedInformation();
						// The response is not used.
						proxy.GetState(request);

						transaction.Commit();
					}
				}
			}
			catch (Exception exc)
			{
				if (log.IsDebugEnabled)
				{
					log.Warn("No ha sido posible sincronizar información de licencias", exc);
				}
				else
				{
					log.WarnFormat("No ha sido posible sincronizar información de licencias: {0}", exc.Message);
				}
			}
		}

		private void SendStatsToTelemetry()
		{
			WithSyncStats(telemetry.SystemStats);
		}

		private void SendAnalyticsToLicenseServer()
		{
			WithSyncStats(stats =>
			{
				var encryptedInformation = syncStatusInformationProvider.GetEncryptedInformation(stats);
				syncStatusWebServiceProxy.SyncStatus(encryptedInformation);
			});
		}

		public void Stop()
		{
			if (timers.Count == 0)
			{
				return;
			}

			// Disposing every timer and clearing the list lets Start be called again.
			foreach (Timer timer in timers)
			{
				timer.Dispose();
			}
			timers.Clear();
		}

		/// <summary>
		/// Reads all stats into an array inside a unit of work and transaction, passes them to the
		/// action, and commits. Any exception from reading, from the action or from committing is
		/// logged and swallowed.
		/// </summary>
		private void WithSyncStats(Action<KeyValuePair<string, string>[]> action)
		{
			try
			{
				using (UnitOfWork.Start())
				{
					using (var transaction = UnitOfWork.Current.BeginTransaction())
					{
						KeyValuePair<string, string>[] stats = syncStats.GetAll().ToArray();
						action(stats);

						transaction.Commit();
					}
				}
			}
			catch (Exception exc)
			{
				if (log.IsDebugEnabled)
				{
					log.Warn("No ha sido posible sincronizar la información de estado con el servidor", exc);
				}
				else
				{
					log.WarnFormat("No ha sido posible sincronizar la información de estado con el servidor: {0}", exc.Message);
				}
			}
		}

	}
}
