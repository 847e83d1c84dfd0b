/*
 * Seeds restaurant catalogue data: extra sale formats of existing products, each with prices per
 * sale center and optional addin roles, plus predefined ticket-line notes and one sample emailing.
 * LoadExtraSaleFormats reads the saleFormats and saleCenters fields, so both must be filled before
 * it runs, and it writes new entities through Session. Each product block follows the same order:
 * restrict the base format with Saleable, build the extra formats, attach addins, save, then set
 * one price in each of Barra, Salon and Terraza. The static SetAddins overloads and the
 * embedded-resource helpers serve these loaders.
 */
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Ordering;
using System.Drawing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Localization;
using Color = System.Drawing.Color;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
    public partial class RestaurantDataLoader : DefaultDataLoader
    {
        /// <summary>
        /// Builds the extra formats for five base products and prices them; every new format is
        /// created with SaleFormat.Additional from the base format's Product, numbered 1, 2, 3
        /// within that product.
        /// </summary>
        private void LoadExtraSaleFormats() {
            // When the flag is off no formats or prices are added here; notes and emailing are
            // loaded by their own methods.
            if (!LoadSaleFormats) return;

            // MAHOU
            saleFormats.Mahou.Saleable(false, false); // only special products
            // Three formats of one product, with ratios 0.2, 0.35 and 0.5 and white styles whose
            // images come from Images.ForProduct keys.
            SaleFormat mahouSmall = SaleFormat.Additional((Product)saleFormats.Mahou.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SMALL_MAHOU_PRODUCT), 1).SetRatio(0.2M).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SMALL_MAHOU_PRODUCT_STYLE), Color.White, Images.ForProduct("Cana")));
            SaleFormat mahouMedium = SaleFormat.Additional((Product)saleFormats.Mahou.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MEDIUM_MAHOU_PRODUCT), 2).SetRatio(0.35M).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MEDIUM_MAHOU_PRODUCT_STYLE), Color.White, Images.ForProduct("Doble")));
            SaleFormat mahouLarge = SaleFormat.Additional((Product)saleFormats.Mahou.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_LARGE_MAHOU_PRODUCT), 3).SetRatio(0.5M).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_LARGE_MAHOU_PRODUCT_STYLE), Color.White, Images.ForProduct("Jarra")));
            // Saved before any price is set, since every SetPrice call is keyed by the format's
            // Id.
            Session.SaveAll(mahouSmall, mahouMedium, mahouLarge);
            // Each SetPrice passes the format's AvgCostPrice along with its own Prices value; the
            // small format costs 1.3 at Barra and 1.5 in Salon and Terraza, the medium one 2.25,
            // 2.75 and 2.75, and the large one 3.5 in all three.
            saleCenters.Barra.PriceList.SetPrice(mahouSmall.Id, mahouSmall.AvgCostPrice, new Prices(1.3M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(mahouSmall.Id, mahouSmall.AvgCostPrice, new Prices(1.5M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(mahouSmall.Id, mahouSmall.AvgCostPrice, new Prices(1.5M, null, 0), null);
            saleCenters.Barra.PriceList.SetPrice(mahouMedium.Id, mahouMedium.AvgCostPrice, new Prices(2.25M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(mahouMedium.Id, mahouMedium.AvgCostPrice, new Prices(2.75M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(mahouMedium.Id, mahouMedium.AvgCostPrice, new Prices(2.75M, null, 0), null);
            saleCenters.Barra.PriceList.SetPrice(mahouLarge.Id, mahouLarge.AvgCostPrice, new Prices(3.5M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(mahouLarge.Id, mahouLarge.AvgCostPrice, new Prices(3.5M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(mahouLarge.Id, mahouLarge.AvgCostPrice, new Prices(3.5M, null, 0), null);

            // JACK DANIELS
            saleFormats.JackDaniels.Saleable(false, false); // only special products
            // Two formats with ratios 0.08 and 0.1; Guid.Empty stands in the Style's image slot,
            // so neither gets an Images.ForProduct picture.
            SaleFormat jackDanielsShot = SaleFormat.Additional((Product)saleFormats.JackDaniels.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SHOT_JACK_DANIELS_PRODUCT), 1).SetRatio(0.08M).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SHOT_JACK_DANIELS_PRODUCT_STYLE), Color.White, Guid.Empty));
            SaleFormat jackDanielsCup = SaleFormat.Additional((Product)saleFormats.JackDaniels.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUP_JACK_DANIELS_PRODUCT), 2).SetRatio(0.1M).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_CUP_JACK_DANIELS_PRODUCT_STYLE), Color.White, Guid.Empty));
            // Only the cup gets mixers: the short SetAddins overload gives it one role allowing 0
            // to 1 of these five formats, while the shot has no addins.
            SetAddins(jackDanielsCup, saleFormats.Coke, saleFormats.ZeroCoke, saleFormats.Orange, saleFormats.Lemon, saleFormats.Sprite);
            Session.SaveAll(jackDanielsShot, jackDanielsCup);
            // Barra is cheapest for both formats: the shot goes 1.5, 2, 2.5 and the cup 4.5, 5.75,
            // 6 across Barra, Salon and Terraza.
            saleCenters.Barra.PriceList.SetPrice(jackDanielsShot.Id, jackDanielsShot.AvgCostPrice, new Prices(1.5M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(jackDanielsShot.Id, jackDanielsShot.AvgCostPrice, new Prices(2M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(jackDanielsShot.Id, jackDanielsShot.AvgCostPrice, new Prices(2.5M, null, 0), null);
            saleCenters.Barra.PriceList.SetPrice(jackDanielsCup.Id, jackDanielsCup.AvgCostPrice, new Prices(4.5M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(jackDanielsCup.Id, jackDanielsCup.AvgCostPrice, new Prices(5.75M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(jackDanielsCup.Id, jackDanielsCup.AvgCostPrice, new Prices(6M, null, 0), null);
            
            // AQUARIUS
            saleFormats.Aquarius.Saleable(false, false); // only special products
            // A single format with ratio 0.5; its Style gets only a localized name, with no color
            // or image.
            SaleFormat large = SaleFormat.Additional((Product)saleFormats.Aquarius.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_LARGE_AQUARIUS_PRODUCT), 1).SetRatio(0.5M).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_LARGE_AQUARIUS_PRODUCT_STYLE)));
            Session.SaveAll(large);
            // Prices rise from 8.8 at Barra to 9.9 in Salon and 15 in Terraza.
            saleCenters.Barra.PriceList.SetPrice(large.Id, large.AvgCostPrice, new Prices(8.8M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(large.Id, large.AvgCostPrice, new Prices(9.9M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(large.Id, large.AvgCostPrice, new Prices(15, null, 0), null);
            
            // ENSAIMADAS
            saleFormats.Ensaimada.Saleable(false, false); // only special products
            // Unlike the drink formats above, this half format also calls Saleable(true, false) on
            // itself, matching the three pizza formats below.
            SaleFormat ensaimada = SaleFormat.Additional((Product)saleFormats.Ensaimada.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_HALF_ENSAIMADA_PRODUCT), 1).SetRatio(0.5M).Saleable(true, false).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_HALF_ENSAIMADA_PRODUCT_STYLE)));
            Session.SaveAll(ensaimada);
            // Prices are 0.5, 0.85 and 1 across Barra, Salon and Terraza.
            saleCenters.Barra.PriceList.SetPrice(ensaimada.Id, ensaimada.AvgCostPrice, new Prices(0.5M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(ensaimada.Id, ensaimada.AvgCostPrice, new Prices(0.85M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(ensaimada.Id, ensaimada.AvgCostPrice, new Prices(1, null, 0), null);

            // PIZZAS
            saleFormats.Pizza_Al_Gusto.Saleable(false, false); // only special products
            // Ratios grow with size (0.5, 0.75, 1), and every size calls Saleable(true, false).
            SaleFormat pizzaSmall = SaleFormat.Additional((Product)saleFormats.Pizza_Al_Gusto.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SMALL_PIZZA_PRODUCT), 1).SetRatio(0.5M).Saleable(true, false).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_SMALL_PIZZA_PRODUCT_STYLE), Color.White, Guid.Empty));
            SaleFormat pizzaMedium = SaleFormat.Additional((Product)saleFormats.Pizza_Al_Gusto.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MEDIUM_PIZZA_PRODUCT), 2).SetRatio(0.75M).Saleable(true, false).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_MEDIUM_PIZZA_PRODUCT_STYLE), Color.White, Guid.Empty));
            SaleFormat pizzaLarge = SaleFormat.Additional((Product)saleFormats.Pizza_Al_Gusto.Product, Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_LARGE_PIZZA_PRODUCT), 3).SetRatio(1).Saleable(true, false).SetStyle(new Style(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_LARGE_PIZZA_PRODUCT_STYLE), Color.White, Guid.Empty));
            Session.SaveAll(pizzaSmall, pizzaMedium, pizzaLarge);
            // For each size Barra is 0.5 cheaper than Salon and Terraza, which match: 4 vs 4.5, 5
            // vs 5.5, 6 vs 6.5.
            saleCenters.Barra.PriceList.SetPrice(pizzaSmall.Id, pizzaSmall.AvgCostPrice, new Prices(4, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(pizzaSmall.Id, pizzaSmall.AvgCostPrice, new Prices(4.5M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(pizzaSmall.Id, pizzaSmall.AvgCostPrice, new Prices(4.5M, null, 0), null);
            saleCenters.Barra.PriceList.SetPrice(pizzaMedium.Id, pizzaMedium.AvgCostPrice, new Prices(5M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(pizzaMedium.Id, pizzaMedium.AvgCostPrice, new Prices(5.5M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(pizzaMedium.Id, pizzaMedium.AvgCostPrice, new Prices(5.5M, null, 0), null);
            saleCenters.Barra.PriceList.SetPrice(pizzaLarge.Id, pizzaLarge.AvgCostPrice, new Prices(6M, null, 0), null);
            saleCenters.Salon.PriceList.SetPrice(pizzaLarge.Id, pizzaLarge.AvgCostPrice, new Prices(6.5M, null, 0), null);
            saleCenters.Terraza.PriceList.SetPrice(pizzaLarge.Id, pizzaLarge.AvgCostPrice, new Prices(6.5M, null, 0), null);
            // These three arrays are reused unchanged by every pizza size, so the sizes offer the
            // same toppings, doughs and sauces.
            SaleFormat[] pizzaToppins = { saleFormats.Mozarella, saleFormats.Aceitunas, saleFormats.Cebolla, saleFormats.Peperoni, saleFormats.Jamon_Serrano, saleFormats.Anchoas, saleFormats.Bacon, saleFormats.Pollo, saleFormats.Pimiento, saleFormats.Piña, saleFormats.Ternera };
            SaleFormat[] pizzaDough = { saleFormats.Masa_Fina, saleFormats.Masa_Clasica, saleFormats.Masa_Borde_Relleno };
            SaleFormat[] pizzaSauce = { saleFormats.Sin_Salsa, saleFormats.Salsa_Tomate, saleFormats.Salsa_Carbonara, saleFormats.Salsa_Barbacoa };
            // Each size gets three roles in the same order; dough and sauce both pass 1, 1, while
            // toppings pass 0 and a second number that grows with size: 2 here, 3 for medium, 4
            // for large.
            SetRoles(pizzaSmall,
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_DOUGH_ADDIN_ROLE), 1, 1, Images.ForProduct("masa"), pizzaDough),
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_SAUCE_ADDIN_ROLE), 1, 1, Images.ForProduct("salsa"), pizzaSauce),
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_TOPPINS_ADDIN_ROLE), 0, 2, Images.ForProduct("ingredientes"), pizzaToppins));
            SetRoles(pizzaMedium,
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_DOUGH_ADDIN_ROLE), 1, 1, Images.ForProduct("masa"), pizzaDough),
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_SAUCE_ADDIN_ROLE), 1, 1, Images.ForProduct("salsa"), pizzaSauce),
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_TOPPINS_ADDIN_ROLE), 0, 3, Images.ForProduct("ingredientes"), pizzaToppins));
            SetRoles(pizzaLarge,
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_DOUGH_ADDIN_ROLE), 1, 1, Images.ForProduct("masa"), pizzaDough),
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_SAUCE_ADDIN_ROLE), 1, 1, Images.ForProduct("salsa"), pizzaSauce),
                AddinRole(Localize.Text(Res.Const.RESTAURANT_DATA_LOADER_PIZZA_TOPPINS_ADDIN_ROLE), 0, 4, Images.ForProduct("ingredientes"), pizzaToppins));
        }

        /// <summary>
        /// Saves all PredefinedNote entries that GetAll extracts from the notes field, in a single
        /// SaveAll call.
        /// </summary>
        private void LoadTicketLineNotes()
        {
            Logger.Info("Cargando notas...");
            Session.SaveAll(GetAll<PredefinedNote>(notes));
        }

        /// <summary>
        /// Saves one Emailing whose subject, Spanish body text and header and footer images are
        /// fixed here.
        /// </summary>
        private void LoadSampleEmailing()
        {
            Logger.Info("Cargando emailing de ejemplo...");
            // Both images are read as raw bytes, so a missing resource fails before Session.Save
            // is reached and no emailing is stored.
            Emailing emailing = new Emailing
            {
                Subject = "Sugerencias de la Semana",
                Content = @"

Esta semana, ven a disfrutar de las sugerencias exclusivas de nuestra cocina:


* Ensalada de canónigos con gulas
* Carpaccio de aguacate y pato
* Bacalao con espinacas y miel
* Lomo asado con manzana y sidra



Y como siempre:

* Nuestras originales tapas gratis con tu consumición en barra
* Cocina abierta hasta las 24:00h
* El mejor ambiente


¡Nos vemos pronto!",
                HeaderImage = GetEmbeddedResourceAsBytes("CALVILIO.POS.ServerCfgApplication.EmailHeader.jpg"),
                FooterImage = GetEmbeddedResourceAsBytes("CALVILIO.POS.ServerCfgApplication.EmailFooter.jpg")
            };
            Session.Save(emailing);
        }

        /// <summary>
        /// Reads a whole manifest resource into a byte array; an empty resource yields an empty
        /// array.
        /// </summary>
        private static byte[] GetEmbeddedResourceAsBytes(string resourceName)
        {
            // Resources are looked up in the assembly that defines RetailDataLoader, so the name
            // must match a resource embedded there, written as its full namespace-qualified name.
            using (var resourceStream = typeof(RetailDataLoader).Assembly.GetManifestResourceStream(resourceName))
            {
                // GetManifestResourceStream returns null for an unknown name, so this precondition
                // catches that before CopyTo is called.
                Check.Require(resourceStream != null, "No se encuentra el recurso: " + resourceName);
                using (var memoryStream = new System.IO.MemoryStream())
                {
                    // Copying into a MemoryStream first lets ToArray return the full content
                    // whatever the resource stream's length support.
                    resourceStream.CopyTo(memoryStream);
                    return memoryStream.ToArray();
                }
            }
        }
        
        /// <summary>
        /// Same lookup and failure rule as GetEmbeddedResourceAsBytes, returning the bytes as a
        /// Base64 string.
        /// </summary>
        private static string GetEmbeddedResourceAsBase64String(string resourceName)
        {
            return System.Convert.ToBase64String(GetEmbeddedResourceAsBytes(resourceName));
        }

        /// <summary>
        /// Short form that allows between 0 and 1 addin per unit; for example the cup above may
        /// take no mixer or one of its five.
        /// </summary>
        private static void SetAddins(SaleFormat main, params SaleFormat[] addins)
        {
            SetAddins(main, 0, 1, addins);
        }

        private static void SetAddins(SaleFormat main, int min, int max, params SaleFormat[] addins)
        {
            // Passes a one-element role array holding a role with the default localized name, used
            // both as its name and as its style text, the given min and max, preparation type
            // taken from the main format, and one addin chosen per unit.
            main.SetAddinRoles(new[] { new AddinRole(Localize.Text(Res.Msg.MSG_DEFAULT_ADDIN_ROLE_NAME), min, max, UsePreparationType.FromMain, new Style(Localize.Text(Res.Msg.MSG_DEFAULT_ADDIN_ROLE_NAME)), addins, AddinRoleAdditionMode.ChooseDifferentAddinPerUnit) });
        }
    }
}
