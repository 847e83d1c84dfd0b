/*
 * An updater whose two operations do nothing, so no flag is set and no settings change.
 */
namespace CALVILIO.POS.Infrastructure.Configuration.Impl {
	public class MiniServerSettingsUpdater : IServerSettingsUpdater {
		public void MarkAsPendingToUpdate() {
		}

		public void UpdateFromDB() {
		}
	}
}
