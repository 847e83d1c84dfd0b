/*
 * Seeds a shop into the configuration data from one of the sample data sets on Sample, chosen by
 * the name passed to SetStore. SetStore must therefore be called before the base loader runs
 * LoadAdditionalData. LoadAdditionalData reads the data set once and builds everything in a fixed
 * order, because each step uses what the one before returned. The sale centre's default price list
 * receives the product prices. The size and colour dictionaries resolve what each product
 * references. The product and sale-format pairs feed the offers. Every object is stored through
 * the inherited Session, which must already hold a warehouse, a company, workplace 1 and a system
 * of measurement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.ServerCfgApplication.Services;
using log4net;
using Color = CALVILIO.POS.Domain.Catalogue.Color;
using Const = CALVILIO.POS.Common.Localization.Res.Const;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    /// <summary>
    /// Loads a shop: one sale centre and price list, one till, and the families, products,
    /// sizes, colours and offers of one of the Sample data sets, picked by its property name.
    /// </summary>
    public class RetailDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// Set by SetStore and read only by LoadAdditionalData; a null value is looked up as an
        /// empty name, which matches no property, so the load fails.
        /// </summary>
        private string storeName;

        public RetailDataLoader(ILog logger, IDefaultVatProvider vatProvider, IImageIdProvider images)
            : base(logger, vatProvider, images)
        {
        }

        /// <summary>
        /// The name of a public static SampleData property of Sample, such as "FashionStore".
        /// </summary>
        public void SetStore(string storeName)
        {
            this.storeName = storeName;
        }

        protected override void LoadAdditionalData()
        {
            // Only public static properties are searched, and the match is case-sensitive because
            // BindingFlags.IgnoreCase is not given.
            var property = typeof(Sample).GetProperty(storeName ?? string.Empty, BindingFlags.Public | BindingFlags.Static);
            // The type check is exact, so a property typed as anything other than SampleData, even
            // a subclass, is rejected the same way as a missing one.
            if (property == null || property.PropertyType != typeof(SampleData))
            {
                throw new ArgumentException("No existe la tienda de ejemplo '{0}'".FormatWith(storeName));
            }

            // Read once: every read builds the data set again.
            var data = (SampleData)property.GetValue(null, null);
            // The first Description attribute on the property names the size and colour groups;
            // without one, the group names fall back to the store name itself.
            var description = property.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().Select(x => x.Description).FirstOrDefault() ?? storeName;

            Logger.Info("Cargando tienda de ejemplo " + storeName);
            // The sale centre must come first, since the till needs its id and location and the
            // products need its price list.
            var saleCenter = LoadSaleCenter();
            LoadPos(saleCenter);
            var sizes = LoadSizes(description, data.Sizes);
            var colors = LoadColors(description, data.Colors);
            var saleFormats = LoadFamiliesAndProducts(data, saleCenter.DefaultPriceList, sizes, colors);
            LoadOffers(saleFormats);
        }

        private SaleCenter LoadSaleCenter()
        {
            // The price list and the sale centre get the same localized shop name.
            var priceList = new PriceList(Localize.Text(Const.RETAIL_DATA_LOADER_SHOP), TicketType.VatIncluded);
            // The first stored warehouse is used; Enumerable.First throws if no warehouse has been
            // stored yet.
            var saleCenter = new SaleCenter(Localize.Text(Const.RETAIL_DATA_LOADER_SHOP), priceList, new InactivityConfiguration())
            {
                Warehouse = Session.List<Warehouse>().First(),
                Style = { BackColor = System.Drawing.Color.LightYellow }
            };
            // LoadPos takes this first location's name as the till's default location, so the sale
            // centre must never be left without one.
            saleCenter.AddLocation(new SaleLocation(Localize.Text(Const.RETAIL_DATA_LOADER_INIT_SALE_CENTER)));
            // Saved before returning, because LoadPos reads saleCenter.Id for the till's default
            // location.
            Session.SaveAll(priceList, saleCenter);
            return saleCenter;
        }

        /// <summary>
        /// One till in its own group, selling at the shop's location. Its receipts use the custom
        /// ESC/POS template; the custom RDL one is saved too, for tills switched to RDL later.
        /// </summary>
        private void LoadPos(SaleCenter saleCenter)
        {
            // The first stored company is passed to both template builders; First throws if there
            // is none.
            var company = Session.List<Company>().First();
            var escPosTemplate = DefaultPrintTemplates.CreateDefaultEscPosTemplate(company, LanguageCode);
            escPosTemplate.Name = Localize.Text(Const.RESTAURANT_DATA_LOADER_ESCPOS_CUSTOM_TEMPLATE_NAME);
            var rdlTemplate = DefaultPrintTemplates.CreateDefaultRdlTemplate(company, LanguageCode);
            rdlTemplate.Name = Localize.Text(Const.RESTAURANT_DATA_LOADER_RDL_CUSTOM_TEMPLATE_NAME);
            Session.SaveAll(escPosTemplate, rdlTemplate);

            var profile = DefaultDisplayProfiles.CreateWebPosForRetail();
            Session.Save(profile);

            // The group is attached to the workplace with id 1, which must already exist.
            var group = new PosGroup(Localize.Text(Const.DEFAULT_DATA_LOADER_POS_GROUP), Session.Get<Workplace>(1));
            // Tickets, basic and standard invoices and delivery notes all print with the same
            // ESC/POS template; selecting a location always opens a new ticket.
            var pos = new Pos(Localize.Text(Const.DEFAULT_DATA_LOADER_POS_NAME))
            {
                Group = group,
                ActionDisplayProfile = profile,
                TicketOptions = { PrintTemplate = escPosTemplate },
                BasicInvoiceOptions = { PrintTemplate = escPosTemplate },
                StandardInvoiceOptions = { PrintTemplate = escPosTemplate },
                DeliveryNoteOptions = { PrintTemplate = escPosTemplate },
                SearchMode = SearchMode.Text,
                OnSelectLocationAction = OnSelectLocationAction.AlwaysCreateNewTicket,
                DefaultLocation = new DefaultLocation(saleCenter.Id, saleCenter.Name, saleCenter.Locations.First().Name)
            };
            Session.SaveAll(group, pos);
        }

        /// <summary>
        /// Each size's order is its position in names; for example, ["S","M","L"] gives S=0, M=1,
        /// L=2. An empty array creates no group and returns an empty dictionary. Duplicate names
        /// make ToDictionary throw.
        /// </summary>
        private IDictionary<string, Size> LoadSizes(string groupName, string[] names)
        {
            var sizes = names.Select((name, i) => new Size(name, i)).ToArray();
            if (sizes.Length > 0)
            {
                var group = new SizeGroup(groupName);
                group.SetValues(sizes);
                // The sizes are saved before the group that holds them.
                Session.SaveAll(sizes);
                Session.Save(group);
            }

            return sizes.ToDictionary(x => x.Name);
        }

        private IDictionary<ColorData, Color> LoadColors(string groupName, ColorData[] data)
        {
            // Keys are the ColorData objects, so products must reference colours that are equal to
            // these entries. Order comes from Array.IndexOf; for example, [red, blue] gives red=0,
            // blue=1. Equal duplicates make ToDictionary throw.
            var colors = data.ToDictionary(x => x, x => new Color(x.Name, Array.IndexOf(data, x), x.Color));
            if (colors.Count > 0)
            {
                var group = new ColorGroup(groupName);
                group.SetValues(colors.Values);
                Session.SaveAll(colors.Values.ToArray());
                Session.Save(group);
            }

            return colors;
        }

        /// <summary>
        /// Products are sold at their sample price in the shop's price list. A product given
        /// sizes or colours is sold by size and colour.
        /// </summary>
        private IList<KeyValuePair<ProductData, SaleFormat>> LoadFamiliesAndProducts(SampleData data, PriceList priceList, IDictionary<string, Size> sizes, IDictionary<ColorData, Color> colors)
        {
            // The first stored system of measurement supplies the stock unit and the candidate
            // purchase units.
            var units = Session.List<SystemOfMeasurement>().First();
            var result = new List<KeyValuePair<ProductData, SaleFormat>>();

            foreach (var familyData in data.Families)
            {
                var family = new Family(familyData.Name);
                family.Style.BackColor = familyData.Color;
                family.Style.ImageId = Images.ForProduct(familyData.Image);
                Session.Save(family);

                foreach (var productData in familyData.Products)
                {
                    // The purchase unit is the unit whose UnitToBaseFactor equals the product's
                    // PurchaseToSaleUnitFactor; for example, a factor of 12 picks a unit of 12 if
                    // one exists, otherwise the base unit is used.
                    var product = new Product(productData.Name)
                    {
                        Family = family,
                        Vat = familyData.FamilyVat,
                        StockUnit = units.BaseUnit,
                        PurchaseUnit = units.GetAllUnits().FirstOrDefault(x => x.UnitToBaseFactor == productData.PurchaseToSaleUnitFactor) ?? units.BaseUnit,
                        StockControlMode = productData.HasStockControl ? StockControlMode.Yes : StockControlMode.No
                    };
                    // PurchaseVat is only assigned when a purchase VAT type is given; otherwise
                    // the product keeps whatever the constructor set.
                    if (productData.PurchaseVatType.HasValue)
                    {
                        product.PurchaseVat = productData.PurchaseVat;
                    }

                    // Sizes are looked up by name and colours by ColorData; one missing from the
                    // dictionaries throws KeyNotFoundException. No storage options or barcodes are
                    // created.
                    if (productData.Sizes.Length > 0 || productData.Colors.Length > 0)
                    {
                        product.SetStorageAndBarcodeSettings(new StorageAndBarcodeSettings(
                            productData.Sizes.Select(x => sizes[x]).ToArray(),
                            productData.Colors.Select(x => colors[x]).ToArray(),
                            new StorageOptions[0], new ProductBarcode[0], true));
                    }

                    // The base sale format takes the product's name, and its style takes the
                    // product's colour and image.
                    var saleFormat = SaleFormat.Base(product, productData.Name, true, false,
                        new Style(productData.Name, productData.Color, Images.ForProduct(productData.Image)), new AddinRole[0]);
                    // Saved before the price is set, because the price list is keyed by
                    // saleFormat.Id.
                    Session.SaveAll(product, saleFormat);

                    // A product with no sample price is left out of the price list, but it is
                    // still returned below.
                    if (productData.Price.HasValue)
                    {
                        priceList.SetPrice(saleFormat.Id, saleFormat.AvgCostPrice, new Prices(productData.Price.Value, null, 0), null);
                    }

                    result.Add(new KeyValuePair<ProductData, SaleFormat>(productData, saleFormat));
                }
            }

            return result;
        }

        /// <summary>
        /// The products marked Pack2x1 share one two-for-one offer and those marked Discount50
        /// one half-price offer, each valid for a month from today. An offer nobody is marked for
        /// is not created.
        /// </summary>
        private void LoadOffers(IList<KeyValuePair<ProductData, SaleFormat>> saleFormats)
        {
            // The same id array is passed as both the buy and the get sets, so any two of these
            // products make a pack.
            var pack = saleFormats.Where(x => x.Key.Has2x1Offer).Select(x => x.Value.Id).ToArray();
            if (pack.Length > 0)
            {
                // The offer runs from today to the same day next month, for example from 31
                // January to the last day of February, as DateTime.AddMonths clamps the day.
                Session.Save(new Offer(SystemTime.Today(), SystemTime.Today().AddMonths(1),
                    Localize.Text(Const.DEFAULT_DATA_LOADER_PACK_2X1_OFFER), "2x1",
                    new PackStrategy(pack, decimal.One, pack, decimal.One, decimal.One, DiscountMode.Rate, OfferCandidates.Cheapest)
                    {
                        Type = OfferType.BuyOneGetOneFree
                    }));
            }

            // The rate works out as 50 * 1 / 100 = 0.5, applied by units to the cheapest
            // candidates.
            var discount = saleFormats.Where(x => x.Key.Has50DiscountOffer).Select(x => x.Value.Id).ToArray();
            if (discount.Length > 0)
            {
                Session.Save(new Offer(SystemTime.Today(), SystemTime.Today().AddMonths(1),
                    Localize.Text(Const.DEFAULT_DATA_LOADER_DISCOUNT_50_OFFER), "50%",
                    new DiscountStrategy(discount, decimal.One, 50 * decimal.One / 100, DiscountMode.Rate, DiscountStrategyApplyBy.Units, OfferCandidates.Cheapest)));
            }
        }
    }
}
