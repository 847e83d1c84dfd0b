/*
 * Seeds demo menu data through the session: five hidden, tagged categories, two set menus and
 * fourteen dishes, each dish linked to a tax rate, a kitchen preparation type and order, one
 * category, a stock unit and an image. LoadMenus runs as one fixed pass. It creates and saves the
 * categories and looks up reference rows that must already exist. It then configures and saves the
 * products and their sale formats, builds each menu's groups from the categories, and writes
 * prices into three sale centers' price lists. It reads shared partial-class state (families,
 * categories, saleFormats, saleCenters, Images, Session), which must be populated before the call.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;
using log4net;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Const = CALVILIO.POS.Common.Localization.Res.Const;
using Color = System.Drawing.Color;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// Builds and persists the whole demo menu in one call, creating every category, product
        /// and sale format as a new entity without checking whether matching ones already exist.
        /// </summary>
        private void LoadMenus()
        {
            Logger.Info("Cargando menús...");

            // All five categories are created with ShowInPos = false. Below they serve as the item
            // pools that the menu groups draw from, and the dishes and drinks are assigned to
            // them.
            var drinksCategory = new Category(Localize.Text(Const.RESTAURANT_DATA_LOADER_MENU_DRINKS_CATEGORY))
            {
                Style = { BackColor = Color.FromArgb(153, 232, 255) },
                ShowInPos = false
            };

            var startersCategory = new Category(Localize.Text(Const.RESTAURANT_DATA_LOADER_MENU_STARTERS_CATEGORY))
            {
                Style = { BackColor = Color.FromArgb(173, 255, 180) },
                ShowInPos = false
            };

            var mainCoursesCategory = new Category(Localize.Text(Const.RESTAURANT_DATA_LOADER_MENU_MAIN_COURSES_CATEGORY))
            {
                Style = { BackColor = Color.FromArgb(255, 160, 71) },
                ShowInPos = false
            };

            // Kept apart from mainCoursesCategory so the special menu can offer different main
            // courses (solomillo and bacalao) while sharing drinks, starters and desserts with the
            // regular menu. It reuses the main-courses colour.
            var specialMenuMainCourses = new Category(Localize.Text(Const.RESTAURANT_DATA_LOADER_SPECIAL_MENU_MAIN_COURSES_CATEGORY))
            {
                Style = { BackColor = Color.FromArgb(255, 160, 71) },
                ShowInPos = false
            };

            var dessertsCategory = new Category(Localize.Text(Const.RESTAURANT_DATA_LOADER_MENU_DESSERTS_CATEGORY))
            {
                Style = { BackColor = Color.FromArgb(250, 186, 255) },
                ShowInPos = false
            };

            foreach (var category in new[] { drinksCategory, startersCategory, mainCoursesCategory, specialMenuMainCourses, dessertsCategory })
            {
                // Every category receives the same single localized tag, replacing nothing else
                // because each was just created.
                category.SetTags(new[] { Localize.Text(Const.RESTAURANT_DATA_LOADER_MENU_CATEGORY_TAG) });
            }

            // Saving the categories first means they are already persistent when AddCategory and
            // the menu groups reference them further down.
            Session.SaveAll(new object[] { drinksCategory, startersCategory, mainCoursesCategory, specialMenuMainCourses, dessertsCategory });

            // SaleFormat.Base wraps a new Menu or Product. The configuration below reaches the
            // wrapped entity through .Product and its display settings through .Style.
            SaleFormat menu = SaleFormat.Base(new Menu(Localize.Text(Const.RESTAURANT_DATA_LOADER_MENU_PRODUCT)));
            SaleFormat especialMenu = SaleFormat.Base(new Menu(Localize.Text(Const.RESTAURANT_DATA_LOADER_MENU_ESPECIAL_PRODUCT)));
            SaleFormat ensaladaMixta = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_ENSALADA_MIXTA_PRODUCT)));
            SaleFormat gazpacho = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_GAZPACHO_PRODUCT)));
            SaleFormat tallarinesCarbonara = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_TALLARINES_CARBONARA_PRODUCT)));
            SaleFormat sopaCastellana = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_SOPA_CASTELLANA_PRODUCT)));
            SaleFormat merlutaRomana = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MERLUZA_ROMANA_PRODUCT)));
            SaleFormat polloPlancha = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_POLLO_PLANCHA_PRODUCT)));
            SaleFormat sanJacobo = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_SAN_JACOBO_PRODUCT)));
            SaleFormat cintaLomo = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_CINTA_LOMO_PRODUCT)));
            SaleFormat solomilloTernera = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_SOLOMILLO_TERNERA_PRODUCT)));
            SaleFormat bacalaoHorno = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_BACALAO_HORNO_PRODUCT)));
            SaleFormat natillas = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_NATILLAS_PRODUCT)));
            SaleFormat flan = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_FLAN_PRODUCT)));
            SaleFormat manzana = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_MANZANA_PRODUCT)));
            SaleFormat platano = SaleFormat.Base(new Product(Localize.Text(Const.RESTAURANT_DATA_LOADER_PLATANO_PRODUCT)));
            // The tax rate is loaded by identifier 3 and shared by both menus and every dish.
            var vat21 = Session.Get<CALVILIO.POS.Domain.Accounting.Vat>(3);
            // Loads every PreparationType into memory and then filters by the localized name, so
            // the comparison runs client-side against Localize.Text. Single throws if no row, or
            // more than one row, carries exactly that name.
            var kitchenPreparationType = Session.Query<PreparationType>().ToList().Single(x => x.Name == Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_KITCHEN));
            // Preparation orders are read once, and the four lookups below filter this list. Each
            // uses Single, so each of the four names must occur exactly once.
            var defaultPreparationOrders = Session.Query<PreparationOrder>().ToList();
            var preparationOrderBeverages = defaultPreparationOrders.Single(x => x.Name == Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_BEVERAGES));
            var preparationOrderStarters = defaultPreparationOrders.Single(x => x.Name == Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_STARTERS));
            var preparationOrderMainCourses = defaultPreparationOrders.Single(x => x.Name == Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_MAIN_COURSES));
            var preparationOrderDesserts = defaultPreparationOrders.Single(x => x.Name == Localize.Text(Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_DESSERTS));
            // Unlike the lookups above, First accepts several systems with the same name and takes
            // the first, though it still throws when none matches. Its BaseUnit becomes the stock
            // unit of every dish.
            var systemOfMeasurement = Session.List<SystemOfMeasurement>().First(x => x.Name == Localize.Text(Const.DEFAULT_DATA_LOADER_UNITS_SOM));

            #region Product and Cateogory configuration

            // Menus get a family, VAT and colour but no preparation options, stock unit or image.
            // Only this regular menu is added to the Tops category; the special menu is not.
            menu.Product.Family = families.Menus;
            menu.Product.Vat = vat21;
            menu.Style.BackColor = Color.FromArgb(173, 255, 180);
            menu.Product.AddCategory(categories.Tops);

            especialMenu.Product.Family = families.Menus;
            especialMenu.Product.Vat = vat21;
            especialMenu.Style.BackColor = Color.FromArgb(255, 160, 71);

            // Each dish repeats the same block: VAT, preparation options pairing the kitchen type
            // with its course's order, one category, stock unit, image and
            // HasRestrictedAvailability. StockUnit and HasRestrictedAvailability are set through a
            // cast to Product, which succeeds because these sale formats wrap Product instances.
            ensaladaMixta.Product.Vat = vat21;
            ensaladaMixta.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderStarters);
            ensaladaMixta.Product.AddCategory(startersCategory);
            ((Product)ensaladaMixta.Product).StockUnit = systemOfMeasurement.BaseUnit;
            ensaladaMixta.Style.ImageId = Images.ForProduct("ensalada");
            ((Product)ensaladaMixta.Product).HasRestrictedAvailability = true;

            gazpacho.Product.Vat = vat21;
            gazpacho.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderStarters);
            gazpacho.Product.AddCategory(startersCategory);
            ((Product)gazpacho.Product).StockUnit = systemOfMeasurement.BaseUnit;
            gazpacho.Style.ImageId = Images.ForProduct("gazpacho");
            ((Product)gazpacho.Product).HasRestrictedAvailability = true;

            tallarinesCarbonara.Product.Vat = vat21;
            // Tallarines carbonara is prepared and grouped as a starter, not a main course, so it
            // shows up in both menus' starters group.
            tallarinesCarbonara.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderStarters);
            tallarinesCarbonara.Product.AddCategory(startersCategory);
            ((Product)tallarinesCarbonara.Product).StockUnit = systemOfMeasurement.BaseUnit;
            tallarinesCarbonara.Style.ImageId = Images.ForProduct("tallarines");
            ((Product)tallarinesCarbonara.Product).HasRestrictedAvailability = true;

            sopaCastellana.Product.Vat = vat21;
            sopaCastellana.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderStarters);
            sopaCastellana.Product.AddCategory(startersCategory);
            ((Product)sopaCastellana.Product).StockUnit = systemOfMeasurement.BaseUnit;
            sopaCastellana.Style.ImageId = Images.ForProduct("sopa");
            ((Product)sopaCastellana.Product).HasRestrictedAvailability = true;

            // Dishes in mainCoursesCategory (merluza, pollo, san jacobo, cinta de lomo) are
            // offered only by the regular menu's main-courses group.
            merlutaRomana.Product.Vat = vat21;
            merlutaRomana.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderMainCourses);
            merlutaRomana.Product.AddCategory(mainCoursesCategory);
            ((Product)merlutaRomana.Product).StockUnit = systemOfMeasurement.BaseUnit;
            merlutaRomana.Style.ImageId = Images.ForProduct("pescado");
            ((Product)merlutaRomana.Product).HasRestrictedAvailability = true;

            polloPlancha.Product.Vat = vat21;
            polloPlancha.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderMainCourses);
            polloPlancha.Product.AddCategory(mainCoursesCategory);
            ((Product)polloPlancha.Product).StockUnit = systemOfMeasurement.BaseUnit;
            polloPlancha.Style.ImageId = Images.ForProduct("pollo");
            ((Product)polloPlancha.Product).HasRestrictedAvailability = true;

            sanJacobo.Product.Vat = vat21;
            sanJacobo.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderMainCourses);
            sanJacobo.Product.AddCategory(mainCoursesCategory);
            ((Product)sanJacobo.Product).StockUnit = systemOfMeasurement.BaseUnit;
            // Only some dishes override BackColor; the rest keep the colour their Style starts
            // with.
            sanJacobo.Style.BackColor = Color.FromArgb(255, 160, 71);
            sanJacobo.Style.ImageId = Images.ForProduct("san_jacobo");
            ((Product)sanJacobo.Product).HasRestrictedAvailability = true;

            cintaLomo.Product.Vat = vat21;
            cintaLomo.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderMainCourses);
            cintaLomo.Product.AddCategory(mainCoursesCategory);
            ((Product)cintaLomo.Product).StockUnit = systemOfMeasurement.BaseUnit;
            cintaLomo.Style.BackColor = Color.FromArgb(255, 160, 71);
            cintaLomo.Style.ImageId = Images.ForProduct("cinta_lomo");
            ((Product)cintaLomo.Product).HasRestrictedAvailability = true;

            // Solomillo and bacalao go only into specialMenuMainCourses, so they are reachable
            // solely through the special menu.
            solomilloTernera.Product.Vat = vat21;
            solomilloTernera.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderMainCourses);
            solomilloTernera.Product.AddCategory(specialMenuMainCourses);
            solomilloTernera.Style.ImageId = Images.ForProduct("solomillo");
            // Solomillo is the only dish here that sets AskForPreparationNotes.
            solomilloTernera.Product.AskForPreparationNotes = true;
            ((Product)solomilloTernera.Product).StockUnit = systemOfMeasurement.BaseUnit;
            ((Product)solomilloTernera.Product).HasRestrictedAvailability = true;

            bacalaoHorno.Product.Vat = vat21;
            bacalaoHorno.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderMainCourses);
            bacalaoHorno.Product.AddCategory(specialMenuMainCourses);
            // The image key "pescado" is shared with merluza, so both fish dishes show the same
            // picture.
            bacalaoHorno.Style.ImageId = Images.ForProduct("pescado");
            ((Product)bacalaoHorno.Product).StockUnit = systemOfMeasurement.BaseUnit;
            ((Product)bacalaoHorno.Product).HasRestrictedAvailability = true;

            natillas.Product.Vat = vat21;
            natillas.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderDesserts);
            natillas.Product.AddCategory(dessertsCategory);
            natillas.Style.BackColor = Color.FromArgb(255, 160, 71);
            natillas.Style.ImageId = Images.ForProduct("natillas");
            ((Product)natillas.Product).StockUnit = systemOfMeasurement.BaseUnit;
            ((Product)natillas.Product).HasRestrictedAvailability = true;

            flan.Product.Vat = vat21;
            flan.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderDesserts);
            flan.Product.AddCategory(dessertsCategory);
            flan.Style.BackColor = Color.FromArgb(255, 160, 71);
            flan.Style.ImageId = Images.ForProduct("flan");
            ((Product)flan.Product).StockUnit = systemOfMeasurement.BaseUnit;
            ((Product)flan.Product).HasRestrictedAvailability = true;

            manzana.Product.Vat = vat21;
            manzana.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderDesserts);
            manzana.Product.AddCategory(dessertsCategory);
            ((Product)manzana.Product).StockUnit = systemOfMeasurement.BaseUnit;
            manzana.Style.ImageId = Images.ForProduct("manzana");
            ((Product)manzana.Product).HasRestrictedAvailability = true;

            platano.Product.Vat = vat21;
            platano.Product.PreparationOptions = new PreparationOptions(kitchenPreparationType, preparationOrderDesserts);
            platano.Product.AddCategory(dessertsCategory);
            ((Product)platano.Product).StockUnit = systemOfMeasurement.BaseUnit;
            platano.Style.ImageId = Images.ForProduct("platano");
            ((Product)platano.Product).HasRestrictedAvailability = true;

            // The products, including both menus' products, are saved before any sale format, so
            // the sale formats saved next refer to persistent entities.
            Session.SaveAll(new object[]
            {
                menu.Product,
                especialMenu.Product,
                ensaladaMixta.Product,
                gazpacho.Product,
                tallarinesCarbonara.Product,
                sopaCastellana.Product,
                merlutaRomana.Product,
                polloPlancha.Product,
                sanJacobo.Product,
                cintaLomo.Product,
                solomilloTernera.Product,
                bacalaoHorno.Product,
                natillas.Product,
                flan.Product,
                manzana.Product,
                platano.Product
            });

            // Holds the dishes only, without the two menus. It drives the sale-format save and the
            // per-dish price loop at the end.
            var products = new SaleFormat[]
            {
                ensaladaMixta, gazpacho, tallarinesCarbonara, sopaCastellana,
                merlutaRomana, polloPlancha, sanJacobo, cintaLomo, solomilloTernera, bacalaoHorno,
                natillas, flan, manzana, platano
            };

            // Menus are saved before the dishes, and their groups and Tag are assigned only after
            // both saves.
            Session.SaveAll(new object[] { menu, especialMenu });
            // Both menus then receive the same four groups: drinks, starters, main courses and
            // desserts. Each group carries its preparation order and 1 as its third argument. The
            // menus differ only in the main-courses category: the regular menu uses
            // mainCoursesCategory, the special menu specialMenuMainCourses. Both menus are tagged
            // "M".
            Session.SaveAll(products);

            ((Menu)menu.Product).SetGroups(new[]
            {
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_DRINKS_MENU_GROUP), preparationOrderBeverages, 1, drinksCategory),
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_STARTERS_MENU_GROUP), preparationOrderStarters, 1, startersCategory),
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_MAIN_COURSES_MENU_GROUP), preparationOrderMainCourses, 1, mainCoursesCategory),
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_DESSERTS_MENU_GROUP), preparationOrderDesserts, 1, dessertsCategory),
            });
            ((Menu)menu.Product).Tag = "M";

            ((Menu)especialMenu.Product).SetGroups(new[]
            {
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_DRINKS_MENU_GROUP), preparationOrderBeverages, 1, drinksCategory),
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_STARTERS_MENU_GROUP), preparationOrderStarters, 1, startersCategory),
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_MAIN_COURSES_MENU_GROUP), preparationOrderMainCourses, 1, specialMenuMainCourses),
                new MenuGroup(Localize.Text(Const.RESTAURANT_DATA_LOADER_DESSERTS_MENU_GROUP), preparationOrderDesserts, 1, dessertsCategory)
            });
            ((Menu)especialMenu.Product).Tag = "M";

            // The drinks category gets no members until here. It is filled with six drink products
            // from saleFormats, which gives both menus' drinks group its choices, so saleFormats
            // must already hold them.
            saleFormats.Coke.Product.AddCategory(drinksCategory);
            saleFormats.Lemon.Product.AddCategory(drinksCategory);
            saleFormats.Sprite.Product.AddCategory(drinksCategory);
            saleFormats.Orange.Product.AddCategory(drinksCategory);
            saleFormats.DietCoke.Product.AddCategory(drinksCategory);
            saleFormats.ZeroCoke.Product.AddCategory(drinksCategory);

            #endregion Product and Cateogory configuration

            #region Precios por centro de venta

            // Prices are keyed by sale format Id, read after the saves above. The regular menu
            // gets 11 and the special menu 15 as the first Prices argument, identical in Barra,
            // Salon and Terraza, with the last SetPrice argument null throughout.
            saleCenters.Barra.PriceList.SetPrice(menu.Id, menu.AvgCostPrice, new Prices(11, null, 0), null);
            saleCenters.Barra.PriceList.SetPrice(especialMenu.Id, especialMenu.AvgCostPrice, new Prices(15, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(menu.Id, menu.AvgCostPrice, new Prices(11, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(especialMenu.Id, especialMenu.AvgCostPrice, new Prices(15, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(menu.Id, menu.AvgCostPrice, new Prices(11, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(especialMenu.Id, especialMenu.AvgCostPrice, new Prices(15, null, 0), null);

            // Every dish gets an entry in each of the three price lists with its own AvgCostPrice.
            // Unlike the menus, the first Prices argument is left null.
            foreach (var saleFormat in products)
            {
                saleCenters.Barra.PriceList.SetPrice(saleFormat.Id, saleFormat.AvgCostPrice, new Prices(null, null, 0), null);
                saleCenters.Salon.PriceList.SetPrice(saleFormat.Id, saleFormat.AvgCostPrice, new Prices(null, null, 0), null);
                saleCenters.Terraza.PriceList.SetPrice(saleFormat.Id, saleFormat.AvgCostPrice, new Prices(null, null, 0), null);
            }

            #endregion Precios por centro de venta
        }
    }
}
