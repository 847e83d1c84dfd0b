/*
 * Sets up the restaurant's catalogue of sale formats in one pass. It first marks twenty sale
 * formats as saleable and gives them VAT and button styles. It then gives every sale format
 * returned by GetAll a generated barcode and empty storage settings, and saves the products and
 * then the sale formats through the session. After that save it sets family, VAT, purchase data,
 * stock control, categories and button look for drinks, burgers, coffees, bakery, sandwiches,
 * portions and pizzas, and attaches add-ins to two whiskies and both burgers. All data is read
 * from and written to the partial class's saleFormats, families and categories members and its
 * Session, so those must already hold their entities when the method runs.
 */
using System;
using System.Drawing;
using System.Linq;

using CALVILIO.Common.Extensions;

using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;
using AccVat = CALVILIO.POS.Domain.Accounting.Vat;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// Depends on Session and on the saleFormats, families and categories members of this
        /// partial class being filled beforehand. The First and Single lookups below throw if the
        /// units and system of measurement they search for are not in the database.
        /// </summary>
        private void LoadProducts()
        {
            Logger.Info("Cargando productos...");

            // Loads two VAT entities by identifier. vat goes on nearly every product. vat2 is used
            // in this method only for the three whisky formats, as both sale and purchase VAT.
            var vat = Session.Get<AccVat>(3);
            var vat2 = Session.Get<AccVat>(4);

            #region Salable Sale Formats

            // The twenty formats in this group get the same Saleable arguments, except
            // Jamon_Serrano, which passes true first. The same twenty receive VAT and styles in
            // the next two regions.
            saleFormats.Bacon.Saleable(false, true);
            saleFormats.Cheese.Saleable(false, true);
            saleFormats.Aceitunas.Saleable(false, true);
            saleFormats.Anchoas.Saleable(false, true);
            saleFormats.Cebolla.Saleable(false, true);
            saleFormats.Champiñones.Saleable(false, true);
            saleFormats.Jamon_Serrano.Saleable(true, true);
            saleFormats.Peperoni.Saleable(false, true);
            saleFormats.Pimiento.Saleable(false, true);
            saleFormats.Piña.Saleable(false, true);
            saleFormats.Pollo.Saleable(false, true);
            saleFormats.Ternera.Saleable(false, true);
            saleFormats.Mozarella.Saleable(false, true);
            saleFormats.Masa_Borde_Relleno.Saleable(false, true);
            saleFormats.Masa_Fina.Saleable(false, true);
            saleFormats.Masa_Clasica.Saleable(false, true);
            saleFormats.Sin_Salsa.Saleable(false, true);
            saleFormats.Salsa_Tomate.Saleable(false, true);
            saleFormats.Salsa_Carbonara.Saleable(false, true);
            saleFormats.Salsa_Barbacoa.Saleable(false, true);

            #endregion Salable Sale Formats

            #region Vats

            // VAT is set on the product behind each sale format, not on the sale format itself, so
            // formats sharing a product share its VAT.
            saleFormats.Bacon.Product.Vat = vat;
            saleFormats.Mozarella.Product.Vat = vat;
            saleFormats.Cheese.Product.Vat = vat;
            saleFormats.Aceitunas.Product.Vat = vat;
            saleFormats.Anchoas.Product.Vat = vat;
            saleFormats.Cebolla.Product.Vat = vat;
            saleFormats.Champiñones.Product.Vat = vat;
            saleFormats.Jamon_Serrano.Product.Vat = vat;
            saleFormats.Peperoni.Product.Vat = vat;
            saleFormats.Pimiento.Product.Vat = vat;
            saleFormats.Piña.Product.Vat = vat;
            saleFormats.Pollo.Product.Vat = vat;
            saleFormats.Ternera.Product.Vat = vat;
            saleFormats.Masa_Borde_Relleno.Product.Vat = vat;
            saleFormats.Masa_Fina.Product.Vat = vat;
            saleFormats.Masa_Clasica.Product.Vat = vat;
            saleFormats.Sin_Salsa.Product.Vat = vat;
            saleFormats.Salsa_Tomate.Product.Vat = vat;
            saleFormats.Salsa_Carbonara.Product.Vat = vat;
            saleFormats.Salsa_Barbacoa.Product.Vat = vat;

            // These four formats get only a VAT in this method. Nothing else here marks them
            // saleable or styles them, though the barcode loop below still reaches them if GetAll
            // returns them.
            saleFormats.Trina.Product.Vat = vat;
            saleFormats.Aquarius.Product.Vat = vat;
            saleFormats.Ensaimada.Product.Vat = vat;
            saleFormats.Churro.Product.Vat = vat;

            #endregion Vats

            #region Styles

            // Each ImageId comes from Images.ForProduct with a key string. Cheese and Mozarella
            // share the "queso" key, as does the Queso portion further down.
            saleFormats.Bacon.Style.ImageId = Images.ForProduct("bacon");
            saleFormats.Cheese.Style.ImageId = Images.ForProduct("queso");
            saleFormats.Mozarella.Style.ImageId = Images.ForProduct("queso");
            saleFormats.Aceitunas.Style.ImageId = Images.ForProduct("aceitunas");
            saleFormats.Anchoas.Style.ImageId = Images.ForProduct("anchoas");
            saleFormats.Cebolla.Style.ImageId = Images.ForProduct("cebolla");
            saleFormats.Champiñones.Style.ImageId = Images.ForProduct("champinon");
            saleFormats.Jamon_Serrano.Style.ImageId = Images.ForProduct("jamon_serrano");
            saleFormats.Peperoni.Style.ImageId = Images.ForProduct("pepperoni");
            saleFormats.Pimiento.Style.ImageId = Images.ForProduct("pimiento");
            saleFormats.Piña.Style.ImageId = Images.ForProduct("pina");
            saleFormats.Pollo.Style.ImageId = Images.ForProduct("pollo");
            saleFormats.Ternera.Style.ImageId = Images.ForProduct("ternera");
            // The three dough formats get localized button text and a background colour instead of
            // an image. All three use the same colour string, so their buttons look alike.
            saleFormats.Masa_Borde_Relleno.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MASA_BORDE_RELLENO_STYLE);

            saleFormats.Masa_Borde_Relleno.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Masa_Fina.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MASA_FINA_STYLE);

            saleFormats.Masa_Fina.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Masa_Clasica.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MASA_CLASICA_STYLE);

            saleFormats.Masa_Clasica.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            // Every sauce format, including the no-sauce choice, carries both localized text and
            // an image.
            saleFormats.Sin_Salsa.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_WITHOUT_SAUCE_STYLE);

            saleFormats.Sin_Salsa.Style.ImageId = Images.ForProduct("masa");

            saleFormats.Salsa_Tomate.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_TOMATO_SAUCE_STYLE);

            saleFormats.Salsa_Tomate.Style.ImageId = Images.ForProduct("salsa_tomate");

            saleFormats.Salsa_Carbonara.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CARBONARA_SAUCE_STYLE);

            saleFormats.Salsa_Carbonara.Style.ImageId = Images.ForProduct("salsa_carbonara");

            saleFormats.Salsa_Barbacoa.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_BARBACUE_SAUCE_STYLE);

            saleFormats.Salsa_Barbacoa.Style.ImageId = Images.ForProduct("salsa_barbacoa");

            #endregion Styles

            // Enumerable.First throws when no system of measurement has a Name equal to the
            // localized units text, so the stored name must match the current localization. Its
            // BaseUnit becomes the stock unit in the loop below.
            var reference = NHExtensions.List<SystemOfMeasurement>(Session).First(x => x.Name == Localize.Text(Res.Const.DEFAULT_DATA_LOADER_UNITS_SOM));

            {
                // barcodeIndex is declared outside the lambda and captured by it, so it keeps
                // counting across all sale formats instead of restarting for each one.
                var barcodeIndex = 0;
                // set storage settings
                GetAll<SaleFormat>(saleFormats).Each(x =>
                {
                    var product = x.Product;

                    // Empty arrays, not null, are passed for sizes, colours and storage options,
                    // so each product ends up with none of these and exactly one barcode.
                    var sizes = new CALVILIO.POS.Domain.Catalogue.Size[] { };
                    var colors = new CALVILIO.POS.Domain.Catalogue.Color[] { };
                    var storageOptions = new StorageOptions[] { };
                    const string source = "8034";

                    // Pre-increment makes numbering start at 1: the first format enumerated gets
                    // "8034" + "00001" = "803400001", the second "803400002". D5 pads to five
                    // digits, so a count above 99999 would give a longer code. Which format gets
                    // which code depends on GetAll's enumeration order.
                    var barcodes = new ProductBarcode(source + (++barcodeIndex).ToString("D5")).AsArray();

                    product.
                        SetStorageAndBarcodeSettings(new StorageAndBarcodeSettings(sizes, colors, storageOptions, barcodes, false));

                    // Only products whose runtime type is Product get the BaseUnit stock unit; any
                    // other product type passes through with barcode settings only. Coke's stock
                    // unit is replaced further down.
                    var stockedProduct = x.Product as Product;
                    if (stockedProduct != null)
                    {
                        stockedProduct.StockUnit = reference.BaseUnit;
                    }
                });
            }

            // Products are saved before the sale formats that reference them through Product. Both
            // calls use the same GetAll over saleFormats, so they cover the same set of formats.
            NHExtensions.SaveAll(Session, GetAll<SaleFormat>(saleFormats).Select(x => x.Product).ToArray());
            NHExtensions.SaveAll(Session, GetAll<SaleFormat>(saleFormats).ToArray());

            // stocked sale formats
            #region stocked sale formats

            var unit = NHExtensions.List<UnitOfMeasurement>(Session).Single(x => x.Name == Localize.Text(Res.Const.DEFAULT_DATA_LOADER_UNITS_SOM_UNIT));
            // Enumerable.Single throws if no unit, or more than one, carries the localized name.
            // This holds for this box-of-24 unit and for the single unit resolved just above.
            var unit24 = NHExtensions.List<UnitOfMeasurement>(Session).Single(x => x.Name == Localize.Text(Res.Const.DEFAULT_DATA_LOADER_UNITS_SOM_BOX_OF_24));

            // The assignments from here to the end of the method come after the SaveAll calls
            // above, and the method issues no further save for them. Coke is configured here,
            // before the whiskies that attach it as an add-in.
            saleFormats.Coke.Product.Family = families.SoftDrinks;
            saleFormats.Coke.Saleable(true, true);
            saleFormats.Coke.Product.Vat = vat;
            saleFormats.Coke.Product.PurchaseVat = vat;
            saleFormats.Coke.Product.Origin = ProductOrigin.Purchase;
            // The next line casts Coke's product straight to Product, which throws
            // InvalidCastException for any other type, unlike the as-check in the barcode loop. It
            // replaces the BaseUnit stock unit set in that loop with the single unit.
            saleFormats.Coke.Product.PurchaseUnit = unit24;
            ((Product)saleFormats.Coke.Product).StockUnit = unit;
            saleFormats.Coke.Product.StockControlMode = StockControlMode.Yes;
            // Of the soft drinks, only Coke and ZeroCoke are added to Tops as well as Drinks;
            // AddCategory is called once per category.
            saleFormats.Coke.Product.AddCategory(categories.Drinks);
            saleFormats.Coke.Product.AddCategory(categories.Tops);
            saleFormats.Coke.Style.ImageId = Images.ForProduct("coca_cola");

            saleFormats.Lemon.Product.Family = families.SoftDrinks;
            saleFormats.Lemon.Saleable(true, true);
            saleFormats.Lemon.Product.Vat = vat;
            saleFormats.Lemon.Product.PurchaseVat = vat;
            saleFormats.Lemon.Product.Origin = ProductOrigin.Purchase;
            saleFormats.Lemon.Product.PurchaseUnit = unit24;
            saleFormats.Lemon.Product.PurchaseUnit = unit;
            saleFormats.Lemon.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.Lemon.Product.AddCategory(categories.Drinks);
            saleFormats.Lemon.Style.ImageId = Images.ForProduct("limon");

            saleFormats.Sprite.Product.Family = families.SoftDrinks;
            saleFormats.Sprite.Saleable(true, true);
            saleFormats.Sprite.Product.Vat = vat;
            saleFormats.Sprite.Product.PurchaseVat = vat;
            saleFormats.Sprite.Product.Origin = ProductOrigin.Purchase;
            saleFormats.Sprite.Product.PurchaseUnit = unit24;
            saleFormats.Sprite.Product.PurchaseUnit = unit;
            saleFormats.Sprite.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.Sprite.Product.AddCategory(categories.Drinks);
            saleFormats.Sprite.Style.ImageId = Images.ForProduct("sprite");

            saleFormats.Orange.Product.Family = families.SoftDrinks;
            saleFormats.Orange.Saleable(true, true);
            saleFormats.Orange.Product.Vat = vat;
            saleFormats.Orange.Product.PurchaseVat = vat;
            saleFormats.Orange.Product.Origin = ProductOrigin.Purchase;
            saleFormats.Orange.Product.PurchaseUnit = unit24;
            saleFormats.Orange.Product.PurchaseUnit = unit;
            saleFormats.Orange.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.Orange.Product.AddCategory(categories.Drinks);
            saleFormats.Orange.Style.ImageId = Images.ForProduct("fanta");

            saleFormats.DietCoke.Product.Family = families.SoftDrinks;
            saleFormats.DietCoke.Saleable(true, true);
            saleFormats.DietCoke.Product.Vat = vat;
            saleFormats.DietCoke.Product.PurchaseVat = vat;
            saleFormats.DietCoke.Product.Origin = ProductOrigin.Purchase;
            saleFormats.DietCoke.Product.PurchaseUnit = unit24;
            saleFormats.DietCoke.Product.PurchaseUnit = unit;
            saleFormats.DietCoke.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.DietCoke.Product.AddCategory(categories.Drinks);
            saleFormats.DietCoke.Style.ImageId = Images.ForProduct("cocacola_light");

            saleFormats.ZeroCoke.Product.Family = families.SoftDrinks;
            saleFormats.ZeroCoke.Style.ImageId = Images.ForProduct("cocacola_zero");
            saleFormats.ZeroCoke.Saleable(true, true);
            saleFormats.ZeroCoke.Product.Vat = vat;
            saleFormats.ZeroCoke.Product.PurchaseVat = vat;
            saleFormats.ZeroCoke.Product.Origin = ProductOrigin.Purchase;
            saleFormats.ZeroCoke.Product.PurchaseUnit = unit24;
            saleFormats.ZeroCoke.Product.PurchaseUnit = unit;
            saleFormats.ZeroCoke.Product.StockControlMode = StockControlMode.Yes;
            // ZeroCoke is the only soft drink given a background colour as well as an image.
            saleFormats.ZeroCoke.Style.BackColor = System.Drawing.Color.Black;
            saleFormats.ZeroCoke.Product.AddCategory(categories.Drinks);
            saleFormats.ZeroCoke.Product.AddCategory(categories.Tops);

            // Beers go in the Beers family with purchase origin, purchase VAT and stock control.
            // Mahou is the only one of the three also added to Tops.
            saleFormats.Duff.Product.Family = families.Beers;
            saleFormats.Duff.Product.Vat = vat;
            saleFormats.Duff.Product.PurchaseVat = vat;
            saleFormats.Duff.Product.Origin = ProductOrigin.Purchase;
            saleFormats.Duff.Product.PurchaseUnit = unit24;
            saleFormats.Duff.Product.PurchaseUnit = unit;
            saleFormats.Duff.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.Duff.Product.AddCategory(categories.Drinks);
            saleFormats.Duff.Style.ImageId = Images.ForProduct("cerveza3");

            saleFormats.Mahou.Product.Family = families.Beers;
            saleFormats.Mahou.Product.Vat = vat;
            saleFormats.Mahou.Product.PurchaseVat = vat;
            saleFormats.Mahou.Product.Origin = ProductOrigin.Purchase;
            saleFormats.Mahou.Product.PurchaseUnit = unit;
            saleFormats.Mahou.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.Mahou.Product.AddCategory(categories.Drinks);
            saleFormats.Mahou.Product.AddCategory(categories.Tops);
            saleFormats.Mahou.Style.ImageId = Images.ForProduct("cerveza1");

            saleFormats.GarrapataRoja.Product.Family = families.Beers;
            saleFormats.GarrapataRoja.Product.Vat = vat;
            saleFormats.GarrapataRoja.Product.PurchaseVat = vat;
            saleFormats.GarrapataRoja.Product.Origin = ProductOrigin.Purchase;
            saleFormats.GarrapataRoja.Product.PurchaseUnit = unit24;
            saleFormats.GarrapataRoja.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.GarrapataRoja.Product.AddCategory(categories.Drinks);
            saleFormats.GarrapataRoja.Style.ImageId = Images.ForProduct("cerveza2");

            // The whiskies are the only products in this method that use vat2, for both sale and
            // purchase VAT.
            saleFormats.JackDaniels.Product.Family = families.Whiskies;
            saleFormats.JackDaniels.Saleable(true, true);
            saleFormats.JackDaniels.Product.Vat = vat2;
            saleFormats.JackDaniels.Product.PurchaseVat = vat2;
            saleFormats.JackDaniels.Product.Origin = ProductOrigin.Purchase;
            saleFormats.JackDaniels.Product.PurchaseUnit = unit24;
            saleFormats.JackDaniels.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.JackDaniels.Product.AddCategory(categories.Drinks);
            saleFormats.JackDaniels.Style.ImageId = Images.ForProduct("whisky1");
            // Coke and Sprite are attached as add-ins. Both were fully configured above, before
            // this call.
            SetAddins(saleFormats.JackDaniels, saleFormats.Coke, saleFormats.Sprite);

            saleFormats.JB.Product.Family = families.Whiskies;
            saleFormats.JB.Saleable(true, true);
            saleFormats.JB.Product.Vat = vat2;
            saleFormats.JB.Product.PurchaseVat = vat2;
            saleFormats.JB.Product.Origin = ProductOrigin.Purchase;
            saleFormats.JB.Product.PurchaseUnit = unit24;
            saleFormats.JB.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.JB.Product.AddCategory(categories.Drinks);
            saleFormats.JB.Product.AddCategory(categories.Tops);
            saleFormats.JB.Style.ImageId = Images.ForProduct("whisky2");
            SetAddins(saleFormats.JB, saleFormats.Coke, saleFormats.Sprite);

            // Talisker gets no SetAddins call, unlike the other two whiskies.
            saleFormats.Talisker.Product.Family = families.Whiskies;
            saleFormats.Talisker.Saleable(true, true);
            saleFormats.Talisker.Product.Vat = vat2;
            saleFormats.Talisker.Product.StockControlMode = StockControlMode.Yes;
            saleFormats.Talisker.Product.PurchaseVat = vat2;
            saleFormats.Talisker.Product.Origin = ProductOrigin.Purchase;
            saleFormats.Talisker.Product.PurchaseUnit = unit24;
            saleFormats.Talisker.Product.AddCategory(categories.Drinks);
            saleFormats.Talisker.Style.ImageId = Images.ForProduct("whisky3");

            // AskForPreparationNotes is set true for both burgers. Both are added to Tops.
            saleFormats.Burger.Product.Family = families.Burgers;
            saleFormats.Burger.Product.Vat = vat;
            saleFormats.Burger.Product.AskForPreparationNotes = true;
            saleFormats.Burger.Product.AddCategory(categories.Tops);
            saleFormats.Burger.Style.ImageId = Images.ForProduct("hamburguesa");
            // This SetAddins overload takes two integers ahead of the add-in list, here 0 and 2,
            // and DoubleBurger uses the same values. Cheese and Bacon were made saleable, given
            // VAT and styled in the first regions.
            SetAddins(saleFormats.Burger, 0, 2, saleFormats.Cheese, saleFormats.Bacon);

            saleFormats.DoubleBurger.Product.Family = families.Burgers;
            saleFormats.DoubleBurger.Product.Vat = vat;
            saleFormats.DoubleBurger.Product.AskForPreparationNotes = true;
            saleFormats.DoubleBurger.Product.AddCategory(categories.Tops);
            saleFormats.DoubleBurger.Style.ImageId = Images.ForProduct("hamburguesa_doble");
            SetAddins(saleFormats.DoubleBurger, 0, 2, saleFormats.Cheese, saleFormats.Bacon);

            // Coffees and bakery items go in the Breakfast category and get an image. They get no
            // purchase, stock or Saleable settings in this method.
            saleFormats.Expresso.Product.Family = families.Coffees;
            saleFormats.Expresso.Product.Vat = vat;
            saleFormats.Expresso.Product.AddCategory(categories.Breakfast);
            saleFormats.Expresso.Style.ImageId = Images.ForProduct("cafe1");

            saleFormats.ShortCoffee.Product.Family = families.Coffees;
            saleFormats.ShortCoffee.Product.Vat = vat;
            saleFormats.ShortCoffee.Product.AddCategory(categories.Breakfast);
            saleFormats.ShortCoffee.Style.ImageId = Images.ForProduct("cafe_solo");

            saleFormats.CoffeeWithMilk.Product.Family = families.Coffees;
            saleFormats.CoffeeWithMilk.Product.Vat = vat;
            saleFormats.CoffeeWithMilk.Product.AddCategory(categories.Breakfast);
            saleFormats.CoffeeWithMilk.Style.ImageId = Images.ForProduct("cafe3");

            saleFormats.CaffeineFreeCoffee.Product.Family = families.Coffees;
            saleFormats.CaffeineFreeCoffee.Product.Vat = vat;
            saleFormats.CaffeineFreeCoffee.Product.AddCategory(categories.Breakfast);
            saleFormats.CaffeineFreeCoffee.Style.ImageId = Images.ForProduct("cafe_descafeinado");

            saleFormats.Capuccino.Product.Family = families.Coffees;
            saleFormats.Capuccino.Product.Vat = vat;
            saleFormats.Capuccino.Product.AddCategory(categories.Breakfast);
            saleFormats.Capuccino.Style.ImageId = Images.ForProduct("cafe4");

            saleFormats.Doughnut.Product.Family = families.Bakery;
            saleFormats.Doughnut.Product.Vat = vat;
            saleFormats.Doughnut.Product.AddCategory(categories.Breakfast);
            saleFormats.Doughnut.Style.ImageId = Images.ForProduct("donut");

            saleFormats.Toast.Product.Family = families.Bakery;
            saleFormats.Toast.Product.Vat = vat;
            saleFormats.Toast.Product.AddCategory(categories.Breakfast);
            saleFormats.Toast.Style.ImageId = Images.ForProduct("tostada");

            saleFormats.Croissant.Product.Family = families.Bakery;
            saleFormats.Croissant.Product.Vat = vat;
            saleFormats.Croissant.Product.AddCategory(categories.Breakfast);
            saleFormats.Croissant.Style.ImageId = Images.ForProduct("croasant");

            // The misc and sandwich formats get a background colour instead of an image. Two
            // colour strings alternate across them, and Sandwich_Mixto uses a third.
            saleFormats.MiscDrink.Product.Family = families.Misc;
            saleFormats.MiscDrink.Product.Vat = vat;
            saleFormats.MiscDrink.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.MiscFood.Product.Family = families.Misc;
            saleFormats.MiscFood.Product.Vat = vat;
            saleFormats.MiscFood.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Bocadillo.Product.Family = families.Sandwiches;
            saleFormats.Bocadillo.Product.Vat = vat;
            saleFormats.Bocadillo.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Pepito_Ternera.Product.Family = families.Sandwiches;
            saleFormats.Pepito_Ternera.Product.Vat = vat;
            saleFormats.Pepito_Ternera.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Bocadillo_Tortilla.Product.Family = families.Sandwiches;
            saleFormats.Bocadillo_Tortilla.Product.Vat = vat;
            saleFormats.Bocadillo_Tortilla.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Bocadillo_Lomo_Iberico.Product.Family = families.Sandwiches;
            saleFormats.Bocadillo_Lomo_Iberico.Product.Vat = vat;
            saleFormats.Bocadillo_Lomo_Iberico.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Bocadillo_Jamon_Iberico.Product.Family = families.Sandwiches;
            saleFormats.Bocadillo_Jamon_Iberico.Product.Vat = vat;
            saleFormats.Bocadillo_Jamon_Iberico.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");

            saleFormats.Bocadillo_Calamares.Product.Family = families.Sandwiches;
            saleFormats.Bocadillo_Calamares.Product.Vat = vat;
            saleFormats.Bocadillo_Calamares.Style.BackColor = ColorTranslator.FromHtml("0xFFFF8040");
            // Bocadillo_Calamares is the only bocadillo added to Tops.
            saleFormats.Bocadillo_Calamares.Product.AddCategory(categories.Tops);

            saleFormats.Montado.Product.Family = families.Sandwiches;
            saleFormats.Montado.Product.Vat = vat;
            saleFormats.Montado.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Montado_Jamon_iberico.Product.Family = families.Sandwiches;
            saleFormats.Montado_Jamon_iberico.Product.Vat = vat;
            saleFormats.Montado_Jamon_iberico.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Montado_Lomo_Iberico.Product.Family = families.Sandwiches;
            saleFormats.Montado_Lomo_Iberico.Product.Vat = vat;
            saleFormats.Montado_Lomo_Iberico.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Montado_Tortilla.Product.Family = families.Sandwiches;
            saleFormats.Montado_Tortilla.Product.Vat = vat;
            saleFormats.Montado_Tortilla.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Sandwich_Mixto.Product.Family = families.Sandwiches;
            saleFormats.Sandwich_Mixto.Product.Vat = vat;
            saleFormats.Sandwich_Mixto.Style.BackColor = ColorTranslator.FromHtml("0xFF80FF00");
            saleFormats.Sandwich_Mixto.Product.AddCategory(categories.Tops);

            // Portions get an image, while the Media_ variants further down get a background
            // colour instead.
            saleFormats.Callos.Product.Family = families.Portions;
            saleFormats.Callos.Product.Vat = vat;
            saleFormats.Callos.Style.ImageId = Images.ForProduct("callos");

            saleFormats.Albondigas.Product.Family = families.Portions;
            saleFormats.Albondigas.Product.Vat = vat;
            saleFormats.Albondigas.Style.ImageId = Images.ForProduct("albondigas");

            saleFormats.Ensaladilla.Product.Family = families.Portions;
            saleFormats.Ensaladilla.Product.Vat = vat;
            saleFormats.Ensaladilla.Style.ImageId = Images.ForProduct("ensaladilla");

            // Jamon_Serrano already received VAT and an image in the first regions. These
            // assignments run later, so its ImageId ends up as the "jamon" image and it joins the
            // Portions family.
            saleFormats.Jamon_Serrano.Product.Family = families.Portions;
            saleFormats.Jamon_Serrano.Product.Vat = vat;
            saleFormats.Jamon_Serrano.Style.ImageId = Images.ForProduct("jamon");

            saleFormats.Jamon_Iberico.Product.Family = families.Portions;
            saleFormats.Jamon_Iberico.Product.Vat = vat;
            saleFormats.Jamon_Iberico.Style.ImageId = Images.ForProduct("jamon_iberico");

            // Queso reuses the image key of the Cheese and Mozarella formats.
            saleFormats.Queso.Product.Family = families.Portions;
            saleFormats.Queso.Product.Vat = vat;
            saleFormats.Queso.Style.ImageId = Images.ForProduct("queso");

            saleFormats.Lomo_Iberico.Product.Family = families.Portions;
            saleFormats.Lomo_Iberico.Product.Vat = vat;
            saleFormats.Lomo_Iberico.Style.ImageId = Images.ForProduct("lomo");

            saleFormats.Chorizo.Product.Family = families.Portions;
            saleFormats.Chorizo.Product.Vat = vat;
            saleFormats.Chorizo.Style.ImageId = Images.ForProduct("chorizo");

            saleFormats.Salchichon.Product.Family = families.Portions;
            saleFormats.Salchichon.Product.Vat = vat;
            saleFormats.Salchichon.Style.ImageId = Images.ForProduct("salchichon");

            saleFormats.Media_Jamon_Serrano.Product.Family = families.Portions;
            saleFormats.Media_Jamon_Serrano.Product.Vat = vat;
            saleFormats.Media_Jamon_Serrano.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Media_Jamon_Iberico.Product.Family = families.Portions;
            saleFormats.Media_Jamon_Iberico.Product.Vat = vat;
            saleFormats.Media_Jamon_Iberico.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Media_Queso.Product.Family = families.Portions;
            saleFormats.Media_Queso.Product.Vat = vat;
            saleFormats.Media_Queso.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Media_Lomo_Iberico.Product.Family = families.Portions;
            saleFormats.Media_Lomo_Iberico.Product.Vat = vat;
            saleFormats.Media_Lomo_Iberico.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            saleFormats.Media_Chorizo.Product.Family = families.Portions;
            saleFormats.Media_Chorizo.Product.Vat = vat;
            saleFormats.Media_Chorizo.Style.BackColor = ColorTranslator.FromHtml("0xFFFFFF80");

            #region PIZZAS

            // Each pizza gets both localized text and an image. The order of the two assignments
            // differs between pizzas, but they set separate style properties, so the order has no
            // effect.
            saleFormats.Pizza_Barbacoa.Product.Family = families.Pizzas;
            saleFormats.Pizza_Barbacoa.Product.Vat = vat;
            saleFormats.Pizza_Barbacoa.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_BARBACOA_STYLE);
            saleFormats.Pizza_Barbacoa.Style.ImageId = Images.ForProduct("pizza_barbacoa");

            saleFormats.Pizza_Carbonara.Product.Family = families.Pizzas;
            saleFormats.Pizza_Carbonara.Product.Vat = vat;
            saleFormats.Pizza_Carbonara.Style.ImageId = Images.ForProduct("pizza_carbonara");
            saleFormats.Pizza_Carbonara.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_CARBONARA_STYLE);

            saleFormats.Pizza_Tropical.Product.Family = families.Pizzas;
            saleFormats.Pizza_Tropical.Product.Vat = vat;
            saleFormats.Pizza_Tropical.Style.ImageId = Images.ForProduct("pizza_tropical");
            saleFormats.Pizza_Tropical.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_TROPICAL_STYLE);

            saleFormats.Pizza_Al_Gusto.Product.Family = families.Pizzas;
            saleFormats.Pizza_Al_Gusto.Product.Vat = vat;
            saleFormats.Pizza_Al_Gusto.Style.ImageId = Images.ForProduct("pizza_al_gusto");
            saleFormats.Pizza_Al_Gusto.Style.Text = Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_AL_GUSTO_STYLE);

            #endregion

            #endregion stocked sale formats
        }
    }
}
