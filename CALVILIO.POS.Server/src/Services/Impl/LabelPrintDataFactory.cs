using System;
using System.Linq;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Builds label print data from the three kinds of label request. A product label carries its
    /// own prices; a purchased or produced product takes its prices from the given price lists, and
    /// its barcode, text lines, allergens and lot from the stored product and lot.
    /// </summary>
    public class LabelPrintDataFactory : ILabelPrintDataFactory
    {
        /// <summary>
        /// The sample label has no product: it gets the sample ticket's first product and price.
        /// </summary>
        private const decimal SAMPLE_PRICE = 1.75m;

        private readonly IProductRepository productRepository;
        private readonly ISaleFormatRepository saleFormatRepository;
        private readonly IPriceListRepository priceListRepository;
        private readonly ILotRepository lotRepository;

        public LabelPrintDataFactory(IProductRepository productRepository, ISaleFormatRepository saleFormatRepository, IPriceListRepository priceListRepository, ILotRepository lotRepository)
        {
            this.productRepository = productRepository;
            this.saleFormatRepository = saleFormatRepository;
            this.priceListRepository = priceListRepository;
            this.lotRepository = lotRepository;
        }

        public LabelPrintData CreateFromSampleLabel(SampleLabelDTO sampleLabel)
        {
            return new LabelPrintData(Localize.Text(Res.Const.SAMPLE_TICKET_PRODUCT1), new Prices(SAMPLE_PRICE), sampleLabel.Barcode, ToFiveLines(sampleLabel.LabelLines), new ShelfPriceInfo(), ToAllergens(sampleLabel.Allergens))
                .SetLot(sampleLabel.LotNumber, sampleLabel.PackingDate, sampleLabel.ExpirationDate, sampleLabel.LotNotes)
                .SetSizeAndColor(sampleLabel.Size, sampleLabel.Color);
        }

        /// <summary>
        /// Prices, texts and lot come from the request; only the shelf price info is read from the
        /// product, and a product that is not found gives none.
        /// </summary>
        public LabelPrintData CreateFromProductLabel(ProductLabelDTO label)
        {
            var product = productRepository.FindById(label.ProductId);
            var shelfInfo = product != null ? product.ShelfInfo : new ShelfPriceInfo();

            return new LabelPrintData(label.ProductName, new Prices(label.MainPrice, label.AddinPrice, label.MenuItemPrice), label.Barcode, ToFiveLines(label.LabelLines), shelfInfo, ToAllergens(label.Allergens))
                .SetAlternativePrice(new Prices(label.AlternativeMainPrice, label.AlternativeAddinPrice, label.AlternativeMenuItemPrice))
                .SetLot(label.LotNumber, label.PackingDate, label.ExpirationDate, label.LotNotes)
                .SetSizeAndColor(label.Size, label.Color);
        }

        /// <summary>
        /// One label per unit of Quantity, all alike. The prices are those of the product's base
        /// sale format in each list; the barcode is the one of the line's size and colour, or the
        /// product's main barcode.
        /// </summary>
        public LabelPrintData[] CreateFromPurchasedOrProducedProductLabel(PurchasedOrProducedProductLabelDTO label, int priceListId, Maybe<int> alternativePriceListId)
        {
            var product = productRepository.FindProductById(label.ProductId);
            var saleFormat = saleFormatRepository.FindBaseByProduct(product.Id).First();

            var data = new LabelPrintData(product.Name, GetPrices(priceListId, saleFormat.Id), GetBarcode(product, label), product.LabelLines, product.ShelfInfo, product.Allergens)
                .SetSizeAndColor(label.Size.Name, label.Color.Name);

            if (alternativePriceListId.HasValue)
            {
                data.SetAlternativePrice(GetPrices(alternativePriceListId.Value, saleFormat.Id));
            }

            // A line with a stored lot prints its dates and notes; otherwise only its number.
            var lot = label.Lot.Id != 0 ? lotRepository.FindById(label.Lot.Id) : null;
            if (lot != null)
            {
                data.SetLot(lot.Number, lot.PackingDate, lot.ExpirationDate, lot.Notes ?? string.Empty);
            }
            else
            {
                data.SetLot(label.Lot.Number, null, null, string.Empty);
            }

            return Enumerable.Repeat(data, Math.Max(label.Quantity, 0)).ToArray();
        }

        private Prices GetPrices(int priceListId, int saleFormatId)
        {
            var priceList = priceListRepository.FindById(priceListId);

            return new Prices(GetPrice(priceList, saleFormatId, SaleFormatRole.Main),
                              GetPrice(priceList, saleFormatId, SaleFormatRole.Addin),
                              GetPrice(priceList, saleFormatId, SaleFormatRole.MenuItem));
        }

        private static decimal? GetPrice(PriceList priceList, int saleFormatId, SaleFormatRole role)
        {
            return priceList.HasPrice(saleFormatId, role) ? priceList.GetPrice(saleFormatId, role) : (decimal?)null;
        }

        private static string GetBarcode(Product product, PurchasedOrProducedProductLabelDTO label)
        {
            var barcode = product.GetSizingAndColorBarcodes().FirstOrDefault(x => x.Size.Id == label.Size.Id && x.Color.Id == label.Color.Id);

            return barcode != null ? barcode.Value : product.MainBarcode;
        }

        /// <summary>
        /// The label always has five text lines: missing ones are empty and extra ones dropped.
        /// </summary>
        private static string[] ToFiveLines(string[] lines)
        {
            return ProductLabelLinesFactory.Create(string.Join("\r\n", lines));
        }

        private static Allergen[] ToAllergens(AllergenInListDTO[] allergens)
        {
            return allergens.Select(x => new Allergen(x.Name, Guid.Empty)).ToArray();
        }
    }
}
