/*
 * Chooses between "Regional" and standard implementations of two view services by the currency
 * symbol. Any symbol other than "€" selects a handler whose class name starts with "Regional", or
 * null if there is none. "€" takes the first other handler, and First throws when only Regional
 * ones are registered.
 */
namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors {
	using Castle.MicroKernel;
	using CALVILIO.POS.Common;
	using global::System.Linq;
	using System;

	public class RegionalComponentsSelector : IHandlerSelector {
		private static readonly Type[] InterestingTypes = new[] {
			Type.GetType("CALVILIO.POS.PosApplication.CloseDay.IMakeBalanceView, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.OpenDay.IGetInitialBalanceView, Agora")
		};

		public bool HasOpinionAbout(string key, Type service) {
			return InterestingTypes.Contains(service);
		}

		public IHandler SelectHandler(string key, Type service, IHandler[] handlers) {
			if(Currency.Symbol != "€")
				return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.StartsWith("Regional"));
			return handlers.First(x => !x.ComponentModel.Implementation.Name.StartsWith("Regional"));
		}
	}
}
