/*
 * A Castle Windsor handler selector for the listed cash-control services, which picks components
 * by the name of their implementation class. When UseCashControl is false, it picks a handler
 * whose class name starts with "Null". When it is true, ICashControl goes to the handler whose
 * class name contains CashControlType, ignoring case, and every other listed service goes to the
 * first handler not named "Null…". Set both properties before these services are resolved.
 */
namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors {
	using Castle.MicroKernel;
	using CALVILIO.POS.Infrastructure.CashControl;
	using global::System.Linq;
	using System;

	public class CashControlHandlerSelector : IHandlerSelector {
		public bool UseCashControl { private get; set; }

		public string CashControlType { private get; set; }

		/// <summary>
		/// Entries are loaded by assembly-qualified name. Any entry that Type.GetType cannot load
		/// is null and never equals a requested service.
		/// </summary>
		private static readonly Type[] InterestingTypes = new[] {
			typeof(ICashControl),
			Type.GetType("CALVILIO.POS.PosApplication.GiveChangeFromCashControl.IGiveChangeFromCashControlPresenter, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.CashControl.ICashControlTransactionPresenter, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.CashControl.ICashControlOperationsPresenter, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.CloseDayFromCashControl.ICloseDayFromCashControlPresenter, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.OpenDay.IOpenDayViewConfiguration, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.Services.ICashControlService, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.Services.IMakeBalanceCashControlStrategy, Agora")
		};

		public bool HasOpinionAbout(string key, Type service) {
			return InterestingTypes.Contains(service);
		}

		public IHandler SelectHandler(string key, Type service, IHandler[] handlers) {
			if(service == typeof(ICashControl)) {
				if(!this.UseCashControl)
					return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.StartsWith("Null"));
				// First throws if no class name contains the configured type. A null
				// CashControlType throws on ToLower.
				return handlers.First(x => x.ComponentModel.Implementation.Name.ToLower().Contains(this.CashControlType.ToLower()));
			}
			if(!this.UseCashControl)
				return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.StartsWith("Null"));
			return handlers.First(x => !x.ComponentModel.Implementation.Name.StartsWith("Null"));
		}
	}
}
