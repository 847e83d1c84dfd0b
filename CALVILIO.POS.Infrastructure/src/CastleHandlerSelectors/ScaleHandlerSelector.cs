/*
 * Chooses weight-related implementations by UseScale. When it is false, a handler whose class name
 * contains "Manual" is picked, or null if there is none. When it is true, the first handler
 * without "Manual" in its name is picked, and First throws if every handler has "Manual" in its
 * name.
 */
namespace CALVILIO.POS.Infrastructure.CastleHandlerSelectors {
	using Castle.MicroKernel;
	using global::System.Linq;
	using System;

	public class ScaleHandlerSelector : IHandlerSelector {
		public bool UseScale { get; set; }

		private static readonly Type[] InterestingTypes = new[] {
			Type.GetType("CALVILIO.POS.PosApplication.SellProduct.IObtainProductWeightPresenter, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.SellProduct.IObtainProductWeightView, Agora"),
			Type.GetType("CALVILIO.POS.PosApplication.Services.IWeightReader, Agora")
		};

		public bool HasOpinionAbout(string key, Type service) {
			return InterestingTypes.Contains(service);
		}
		public IHandler SelectHandler(string key, Type service, IHandler[] handlers) {
			if(!this.UseScale)
				return handlers.FirstOrDefault(x => x.ComponentModel.Implementation.Name.Contains("Manual"));
			return handlers.First(x => !x.ComponentModel.Implementation.Name.Contains("Manual"));
		}
	}
}
