/*
 * Re-activates Lite licenses that have empty owner data when ThereIsPendingData reports pending
 * data. For each such license it calls Activate_v6 on the activation web service with the pending
 * owner data and the current machine ID. Each successful reply's license XML is written to the
 * local store, and the License objects built from it are added to the container. Refusals are
 * logged, and any exception is caught once around the whole loop. Afterwards, if every Lite
 * license has an owner, the scheduled task and the config files are removed.
 */
namespace CALVILIO.POS.Licensing.Impl
{
	using log4net;
	using www.calvilio.es;
	using System;
	using System.Linq;
	using CALVILIO.Common.Extensions;
	using CALVILIO.POS.Common;
	
	/// <summary>
	/// Realiza la revalidación de licencias lite que no se hayan registrado correctamente
	/// </summary>
	public class NanoposLicenseValidator : INanoposLicenseValidator
	{
		#region Attributes
		private readonly LicenseContainer container;
		private readonly ILog log;
		private readonly ActivationWebServiceProxy proxy;
		private readonly IMachineIdGenerator machineIdGenerator;
		private readonly ILicensingEnvironment environment;
		private readonly ILocalLicenseStore licenseStore;
		private readonly ILicenseFactory licenseFactory;
		#endregion

		#region Constructors
		public NanoposLicenseValidator(IActivationUrlProvider urlProvider, LicenseContainer container, ILog log, IMachineIdGenerator machineIdGenerator, ILicensingEnvironment environment, ILocalLicenseStore licenseStore, ILicenseFactory licenseFactory)
		{
			this.container = container;
			this.log = log;
			this.machineIdGenerator = machineIdGenerator;
			this.environment = environment;
			this.licenseStore = licenseStore;
			this.licenseFactory = licenseFactory;
			
			// The proxy is built once from the provider's URL, so a later URL change needs a new
			// validator.
			this.proxy = new ActivationWebServiceProxy(urlProvider.Url);
		}
		#endregion

		#region INanoposLicenseValidator Members
		/// <summary>
		/// Realiza la revalidación de licencias lite que no se hayan registrado correctamente
		/// </summary>

		public void Validate()
		{
			string machineId;
			LicenseOwner owner;
			License[] lite;

			// Revalidation runs only for a Lite installation whose owner is empty and that has
			// pending data; otherwise the method goes straight to the cleanup check.
			if (Nanopos.ThereIsPendingData() &&
				this.container.LicenseType == CALVILIO.POS.Common.Licensing.LicenseType.Lite &&
				this.container.Owner.IsEmpty())
			{
				// Because lite is a fixed array, both the loop and the exclusion list below see
				// the set as it was before SaveLicense adds licenses to the container.
				lite = this.GetLiteLicenses().ToArray();  // don't delete this ToArray!

				owner = Nanopos.ReadOwnerData();   // this sentence must be between previous and following, due to Scheduled Task behaviour
				machineId = this.machineIdGenerator.Generate();

				try
				{
					lite.Each(license =>
					{
						this.log.InfoFormat("Validando licencia '{0}' de '{1}'", license.Serial, license.Product);

						// The other Lite serials are sent as the current ones: with serials A, B
						// and C, activating B sends A and C.
						var result = this.proxy.Activate_v6(
								license.Serial,
								machineId,
								this.environment.ProductName,
								this.environment.ApplicationVersion,
								owner.FiscalName,
								owner.BusinessName,
								owner.Cif,
								owner.Address.Street,
								owner.Address.City,
								owner.Address.Region,
								owner.Address.ZipCode,
								owner.Email,
								owner.Phone,
								owner.Contact,
								owner.Web,
								owner.BusinessType,
								lite.Select(l => l.Serial).Except(license.Serial.AsArray()).ToArray());

						// On success the license XML is stored and loaded; on failure only a
						// warning is logged and the loop moves on.
						if (result.IsActivated)
						{
							this.SaveLicense(result.LicenseDetails);

							this.log.DebugFormat("La licencia para Nanopos '{0}' ha sido validada con éxito", license.Serial);
						}
						else
						{
							this.log.WarnFormat("La licencia para Nanopos '{0}' ha fallado el proceso de revalidación: {1}", license.Serial, result.ErrorMessage);
						}
					});
				}
				catch (Exception ex)
				{
					// The stack trace is logged only when debug logging is on; otherwise only the
					// message is logged.
					if (this.log.IsDebugEnabled)
						this.log.Warn("No ha sido posible comprobar si se puede revalidar las licencia", ex);
					else
						this.log.WarnFormat("No ha sido posible comprobar si se puede revalidar las licencia: {0}", ex.Message);
				}
			}

			// This check runs on every call, including after a failed revalidation. It re-reads
			// the container, so licenses added by SaveLicense count, and it needs at least one
			// Lite license.
			if (this.GetLiteLicenses().Any() && 
				this.GetLiteLicenses().All(x => !x.Owner.IsEmpty()))
			{
				Nanopos.TryDeleteScheduledTask();
				Nanopos.TryDeleteConfigFiles();
			}
		}

		private System.Collections.Generic.IEnumerable<License> GetLiteLicenses()
		{
			return this.container.GetAllLicenses().Where(l => l.IsLite).ToArray();
		}
		
		/// <summary>
		/// The XML is stored before the License objects, built with all valid machine IDs, the
		/// container's installation date and today, are added.
		/// </summary>
		private void SaveLicense(string licenseXmlContent)
		{
			this.licenseStore.Add(LicenseContent.CreateFromXml(licenseXmlContent));
			string[] machineIds = this.machineIdGenerator.GetAllValidMachineIDs();
			this.licenseFactory
				.CreateFrom(licenseXmlContent, machineIds, this.container.InstallationDate, CALVILIO.Common.System.SystemTime.Today())
				.Each(l => this.container.Add(l));
		}
		#endregion
	}
}
