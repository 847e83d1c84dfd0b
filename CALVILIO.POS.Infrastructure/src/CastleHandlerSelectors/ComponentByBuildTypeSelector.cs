/*
 * A Castle handler selector that switches between "Mini" implementations and the others according
 * to BuildType.Current. It claims every service except itself, ComponentByActiveModuleSelector,
 * ILog, object, IDBBackup and the bus. When no handler's class name matches the regex, it returns
 * null.
 */
namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors {
	using Castle.MicroKernel;
	using CALVILIO.POS.Common;
	using CALVILIO.POS.Infrastructure.Backup;
	using log4net;
	using global::System.Text.RegularExpressions;
	using System;
	using global::System.Linq;

	public class ComponentByBuildTypeSelector : IHandlerSelector {
		public bool HasOpinionAbout(string key, Type service) {
			return service != typeof(ComponentByBuildTypeSelector)
				&& service != typeof(ComponentByActiveModuleSelector)
				&& service != typeof(ILog)
				&& service != typeof(object)
				&& service != typeof(IDBBackup)
				&& service != typeof(Bus.IBus);
		}

		/// <summary>
		/// The match is unanchored. "ResellerSettingsMiniStore" and "MiniDBBackup" match. A name
		/// like "MinimumX" does not, because a lowercase letter follows "Mini".
		/// </summary>
		readonly Regex regex = new Regex("Mini($|[A-Z])", RegexOptions.Compiled);

		public IHandler SelectHandler(string key, Type service, IHandler[] handlers) {
			var miniHandler = handlers.FirstOrDefault(x => regex.IsMatch(x.ComponentModel.Implementation.Name));
			if(miniHandler == null) return null;
			if(BuildType.Current != BuildType.Mini) {
				// Outside Mini builds, the first other handler is taken. A lone Mini handler yields
				// null, keeping the container's default choice.
				return handlers.FirstOrDefault(x => x != miniHandler);
			}

			// In Mini builds the first matching handler wins, even when several match.
			return miniHandler;
		}
	}
}
