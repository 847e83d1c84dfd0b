/*
 * Periodically revalidates every subscription-mode license in the shared license container against
 * the remote activation web service. Start creates a timer that fires at once and then every six
 * hours, and each tick runs Revalidate. Revalidate sends each license's serial, the machine id,
 * product data and owner details. An accepted license has its returned XML stored locally and
 * turned into license objects added back to the container, and a rejected one is invalidated. The
 * timer field is the shared state: it blocks a second Start, and a tick that runs after Stop sees
 * it null and does nothing.
 */
using System;
using System.Linq;
using System.Threading;
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using log4net;
using www.calvilio.es;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class SubscriptionLicenseManager : ISubscriptionLicenseManager
	{
		private readonly ILog log;
		private readonly ActivationWebServiceProxy proxy;
		private readonly LicenseContainer licenseContainer;
		private readonly ISystemEnvironment environment;
		private readonly IMachineIdGenerator machineIdGenerator;
		private readonly ILocalLicenseStore licenseStore;
		private readonly ILicenseFactory licenseFactory;
		private Timer timer;

		public SubscriptionLicenseManager(IObjectPersister<ServerSettings> settingsPersister, ILog log, LicenseContainer licenseContainer, ISystemEnvironment environment, IMachineIdGenerator machineIdGenerator, ILocalLicenseStore licenseStore, ILicenseFactory licenseFactory)
		{
			this.log = log;
			this.licenseContainer = licenseContainer;
			this.environment = environment;
			this.machineIdGenerator = machineIdGenerator;
			this.licenseStore = licenseStore;
			this.licenseFactory = licenseFactory;

			string activationUrl = settingsPersister.Load().AgoraActivationUrl;
			proxy = new ActivationWebServiceProxy(activationUrl);
		}

		public void Start()
		{
			if (timer != null)
			{
				throw new InvalidOperationException("SubscriptionLicenseManager ya ha sido iniciado");
			}

			var firstDueTime = TimeSpan.FromSeconds(0);
			var interval = TimeSpan.FromHours(6);
			// The zero due time runs the first check on a thread-pool thread immediately, and
			// later checks follow at 6 h, 12 h, 18 h and so on after Start.
			timer = new Timer(x => OnTimerTick(), null, firstDueTime, interval);
		}

		public void Stop()
		{
			if (timer == null)
			{
				return;
			}

			timer.Dispose();
			timer = null;
		}

		private void OnTimerTick()
		{
			// A callback already queued when Stop disposes the timer can still run, so this check
			// skips its work.
			if (timer == null)
			{
				return;
			}

			Revalidate();
		}


		private void Revalidate()
		{
			try
			{
				// The licenses are copied into an array first, so the loop walks a fixed snapshot
				// even though SaveLicense adds licenses to the same container.
				License[] subscriptionLicenses = licenseContainer.GetAllLicenses().Where(x => x.LicensingMode == LicensingMode.Subscription).ToArray();
				// One machine id is generated per tick and reused for every license in the batch.
				string machineId = machineIdGenerator.Generate();
				subscriptionLicenses.Each(license =>
											{
												log.InfoFormat("Revalidando licencia '{0}' de '{1}'", license.Serial, license.Product);

												// Every owner and address field is read here. Any
												// exception from these reads or from the service
												// call ends the whole loop in the outer catch, so
												// the remaining licenses wait for the next tick.
												RevalidationResult result = proxy.Revalidate_v2(
													serial: license.Serial,
													machineId: machineId,
													application: environment.ProductName,
													version: environment.ApplicationVersion,
													customerFiscalName: license.Owner.FiscalName,
													customerBusinessName: license.Owner.BusinessName,
													customerCIF: license.Owner.Cif,
													customerStreet: license.Owner.Address.Street,
													customerCity: license.Owner.Address.City,
													customerRegion: license.Owner.Address.Region,
													customerZipCode: license.Owner.Address.ZipCode,
													customerEmail: license.Owner.Email,
													customerPhone: license.Owner.Phone,
													customerContact: license.Owner.Contact,
													customerWeb: license.Owner.Web,
													customerBusinessType: license.Owner.BusinessType);
												if (result.IsRevalidated)
												{
													SaveLicense(result.LicenseDetails);

													log.DebugFormat("La licencia '{0}' ha sido revalidada con éxito", license.Serial);
												}
												else
												{
													// Only an explicit rejection from the service
													// invalidates a license. Communication failures end
													// up in the catch below and leave licenses
													// unchanged.
													license.Invalidate();

													log.WarnFormat("La licencia '{0}' ha fallado el proceso de revalidación: {1}", license.Serial,
														result.ErrorMessage);
												}
											});
			}
			catch (Exception exc)
			{
				// The stack trace is logged only when debug logging is enabled. Otherwise only the
				// message text is written.
				if (log.IsDebugEnabled)
				{
					log.Warn("No ha sido posible comprobar si se puede revalidar las licencia", exc);
				}
				else
				{
					log.WarnFormat("No ha sido posible comprobar si se puede revalidar las licencia: {0}", exc.Message);
				}
			}
		}

		private void SaveLicense(string licenseXmlContent)
		{
			// The raw XML is stored locally first. Licenses are then built for all valid machine
			// ids, using the container's installation date and today's date, and each one is added
			// to the container.
			var content = LicenseContent.CreateFromXml(licenseXmlContent);
			licenseStore.Add(content);

			string[] requestMachineIds = machineIdGenerator.GetAllValidMachineIDs();
			licenseFactory.CreateFrom(
				licenseXmlContent,
				requestMachineIds,
				licenseContainer.InstallationDate,
				SystemTime.Today.Invoke())
			.Each(l => licenseContainer.Add(l));
		}
	}
}
