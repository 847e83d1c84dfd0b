/*
 * Loads server settings through the base store, then switches off six optional module flags on
 * every load. Callers of this store therefore never see those modules enabled, whatever the stored
 * file says.
 */
namespace CALVILIO.POS.Infrastructure.Configuration.Impl {
	public class MiniServerSettingsStore : ServerSettingsStore {
		public MiniServerSettingsStore() : this(DefaultSettingsFile) {
		}

		public MiniServerSettingsStore(string settingsFile) : base(settingsFile) {
		}

		public override ServerSettings Load() {
			var settings = base.Load();
			settings.EnablePriceListSchedulerModule = false;
			settings.EnableIntegrationServicesModule = false;
			settings.EnableScaleSystemModule = false;
			settings.EnableTraceabilityModule = false;
			settings.EnableSizingAndColorsModule = false;
			settings.EnableAppointmentsModule = false;
			return settings;
		}
	}
}
