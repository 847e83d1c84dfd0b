/*
 * Chooses between a demo and a full implementation of a service by license type. It looks for a
 * registered component whose implementation type name contains "DEMO_"; if there is none it
 * returns null, which leaves the choice to the container's default resolution.
 */
namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors
{
	using global::System;
	using Castle.MicroKernel;
	using Common.Licensing;
	using CALVILIO.POS.Licensing;
	using global::System.Linq;
	/// <summary>
	/// When one of the components registered for a service has an implementation name containing "DEMO_",
	/// that component is selected for demo licenses; for any other license the first remaining component is selected.
	/// </summary>
	public class ComponentByLicenseSelector : IHandlerSelector
	{
		private readonly LicenseContainer licenseContainer;

		public ComponentByLicenseSelector(LicenseContainer licenseContainer)
		{
			this.licenseContainer = licenseContainer;
		}

		public bool HasOpinionAbout(string key, Type service)
		{
			// Every service except this selector's own type and object goes through SelectHandler.
			return service != typeof(ComponentByLicenseSelector) && service != typeof(object);
		}

		public IHandler SelectHandler(string key, Type service, IHandler[] handlers)
		{
			IHandler demoHandler = handlers.FirstOrDefault(x =>
                                                               {
                                                                   string implName = x.ComponentModel.Implementation.Name;
                                                                   return implName.Contains("DEMO_");
                                                               });

			// Class not found
			if (demoHandler == null)
				return null;

			// Example: with DEMO_Printer and Printer registered, a demo license gets DEMO_Printer
			// and any other license gets Printer, the first handler left once the demo one is
			// removed.
			if (licenseContainer.LicenseType == LicenseType.Demo)
				return demoHandler;
			else
				return handlers.Where(x => x != demoHandler).First();
		}
	}
}
