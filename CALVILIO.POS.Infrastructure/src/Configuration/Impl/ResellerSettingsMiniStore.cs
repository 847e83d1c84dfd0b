/*
 * A reseller settings store that never writes and returns a fresh default ResellerSettings on each
 * load.
 */
namespace CALVILIO.POS.Infrastructure.Configuration.Impl {
	public class ResellerSettingsMiniStore : ResellerSettingsStore {
		public override void Save(ResellerSettings settings) {
		}

		public override ResellerSettings Load() {
			return new ResellerSettings();
		}
	}
}
