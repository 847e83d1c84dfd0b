/*
 * Registers the localization parser, language, country-name and default-language services plus the
 * localizer factory in one call, then hands the static Localize class a delegate from that
 * factory, so the registrations must exist before the final resolve.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Infrastructure.Localization.Impl;

namespace CALVILIO.POS.ApplicationCore.CastleInstallers
{
	/// <summary>
	/// Registers the languages read from the lang folder and the localizer factory, and points
	/// Localize at the localizer of the current thread.
	/// </summary>
	public class LocalizationInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			// OnlyNewServices skips the factory when ILocalizerFactory already has a component, so
			// an earlier registration wins and is the one resolved below.
			container.Register(
				Component.For<ILocalizationParser>().ImplementedBy<LocalizationParser>(),
				Component.For<ILanguageProvider>().ImplementedBy<LanguageProvider>(),
				Component.For<ILanguageNameConverter>().ImplementedBy<LanguageNameConverter>(),
				Component.For<ICountryNameConverter>().ImplementedBy<CountryNameConverter>(),
				Component.For<IDefaultApplicationLanguageStore>().ImplementedBy<DefaultApplicationLanguageStore>(),
				Component.For<ILocalizerFactory>().ImplementedBy<LocalizerFactory>().OnlyNewServices());

			// Passes the factory's method as a delegate rather than one localizer instance.
			Localize.Configure(container.Resolve<ILocalizerFactory>().GetCurrentThreadLocalizer);
		}
	}
}
