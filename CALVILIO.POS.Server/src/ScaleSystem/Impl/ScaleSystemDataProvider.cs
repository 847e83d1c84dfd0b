/*
 * Supplies the sale formats a scale counter may carry and their data sheet texts.
 * GetSaleFormatsFor takes the base, main-saleable formats of the counter's category. It sets aside
 * those a scale cannot hold, recording the reason, and returns the rest in the category's display
 * order. The protected virtual steps let a subclass change how formats are fetched and sorted, and
 * the PLU length limit.
 */
using CALVILIO.Common;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.ScaleSystem.Impl
{
    public class ScaleSystemDataProvider : IScaleSystemDataProvider
    {
        private readonly IDisplayOrderService displayOrderService;
        private readonly IObjectPersister<ServerSettings> settingsStore;
        private readonly IProductDataSheetProvider dataSheetProvider;
        private readonly ISaleFormatRepository saleFormatRepository;

        public ScaleSystemDataProvider(IDisplayOrderService displayOrderService, IObjectPersister<ServerSettings> settingsStore, IProductDataSheetProvider dataSheetProvider, ISaleFormatRepository saleFormatRepository)
        {
            this.displayOrderService = displayOrderService;
            this.settingsStore = settingsStore;
            this.dataSheetProvider = dataSheetProvider;
            this.saleFormatRepository = saleFormatRepository;
        }

        public IEnumerable<SaleFormat> GetSaleFormatsFor(ScaleCounter counter, out IEnumerable<InvalidFormatForScaleCounter> invalidFormats)
        {
            var mainFormats = this.GetMainFormatsByCategory(counter.Category);
            // A format is rejected if it is sold by size and colour or if its PLU fails
            // IsValidPLU. When both hold, the size-and-colour reason is the one reported.
            invalidFormats = mainFormats.Where(x => !this.IsValidPLU(x.Product.PriceLookUpCode, this.GetMaxPLULength()) || x.Product.IsSoldBySizeAndColor).Select(x => x.Product.IsSoldBySizeAndColor ? new InvalidFormatForScaleCounter(x, InvalidFormatForScaleCounterType.IsSoldBySizeAndColor) : new InvalidFormatForScaleCounter(x, InvalidFormatForScaleCounterType.InvalidPLU)).ToArray();
            var validFormats = this.GetSortedFormatsByCategory(counter.Category, mainFormats.Except(invalidFormats.Select(x => x.Format))).ToArray();

            // This postcondition matches the precondition of GetProductDataSheetText, so the
            // returned formats can be passed straight there.
            DBC.Check.Ensure(validFormats.All(x => x.IsBase && x.SaleableAsMain), "Los formatos deben ser base y vendibles como main");

            return validFormats;
        }

        public IDictionary<int, string?> GetProductDataSheetText(IEnumerable<SaleFormat> saleFormats)
        {
            DBC.Check.Require(saleFormats.All(x => x.IsBase && x.SaleableAsMain), "Los formatos deben ser base y vendibles como main");
            // Texts are keyed by product Id, not format Id.
            return this.dataSheetProvider.GetTextsFrom(saleFormats.Select(x => x.Product.Id).ToArray());
        }

        protected virtual int GetMaxPLULength()
        {
            // An Epelsa scale allows PLUs of up to 4 characters (its sale lines carry four), any
            // other type up to 6, so "12345" is valid only for non-Epelsa scales.
            return this.settingsStore.Load().ScaleType == ScaleType.Epelsa ? 4 : 6;
        }

        protected virtual IEnumerable<SaleFormat> GetMainFormatsByCategory(Category category)
        {
            return this.saleFormatRepository.FindBaseFormatsSaleablesAsMainByCategory(category).ToArray();
        }

        protected virtual IEnumerable<SaleFormat> GetSortedFormatsByCategory(Category category, IEnumerable<SaleFormat> formats)
        {
            // Keyed by product, so two formats of one product make ToDictionary throw. Every
            // product the sorter returns must be one passed in, or the lookup below fails.
            var formatByProduct = formats.ToDictionary(x => x.Product, x => x);
            return this.displayOrderService.SortCategoryProducts(category.Id, formats.Select(x => x.Product).ToArray()).Select(x => formatByProduct[x]);
        }

        private bool IsValidPLU(string plu, int maxPLULength)
        {
            // A null PLU becomes empty, which then fails parsing.
            plu = plu ?? string.Empty;
            int pluNumber;
            // Needs at most maxPLULength characters and a positive integer; with a limit of 4,
            // "0042" passes, while "0", "-1", "12a" and "12345" fail.
            return plu.Length <= maxPLULength && int.TryParse(plu, out pluNumber) && 0 < pluNumber;
        }
    }
}
